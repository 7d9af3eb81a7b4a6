/*
 * An animal that idles until GoNextCheck sends it through the WolfCheck chain starting at
 * firstCheck. Each point counts as reached within its minDistanceOK. Passing the last point, or
 * being hit by a layer-8 collider, reports to BirdExt through OneMore and takes the animal out of
 * play. Attack plays a short attack animation. Config.currentMISSION.opt1 picks between two sets
 * of animation names and sound moments.
 */
using UnityEngine;

public class WolfOne : MonoBehaviour {
	
	private Animation myAnim;
	
	public bool isOut, isAlmostOut;
	/// <summary>
	/// 0 means idle, 1 means attacking for 0.7 s, and 2 means moving toward vGoal.
	/// </summary>
	private int stepAnim;
	
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	
	private Param2Point myParam2Point;
	private WolfCheck currentCheck;
	private Vector3 vGoal;
	
	public WolfCheck firstCheck;
	
	public float MAXSPEED = 0.1f;
	public float MAXTURN = 0.5f;
	
	private BirdExt myMission;
	
	private float countTime, currentSpeedMove;
	
	private int check;
	// Use this for initialization
	void Awake () {
		myMission = (BirdExt)GameObject.Find("Mission").GetComponent(typeof(BirdExt));
		
		myAnim = GetComponent<Animation>();
		myAnim.Play(SheepOrWolfAnim("idle"));
		
		stepAnim = 0;
		countTime = 0;
		
		thisRigidbody = GetComponent<Rigidbody>();
		thisTransform = transform;
		
		myParam2Point = new Param2Point();
		currentCheck = firstCheck;
		vGoal = currentCheck.transform.position;
	}
	
	void FixedUpdate () {
		if (Config.Step != 1 || isOut) return;

		if (stepAnim == 0) {
			
		} else if (stepAnim == 1) {
			countTime += Time.fixedDeltaTime;
			if (countTime >= 0.7f) {
				stepAnim = 0;
				myAnim.CrossFade(SheepOrWolfAnim("idle"));
			}
		} else if (stepAnim == 2) {
			float d = moveGo(vGoal);
			
			if (d < currentCheck.minDistanceOK) {
				if (currentCheck.nextId != null) {
					currentCheck = currentCheck.nextId;
					vGoal = currentCheck.transform.position;
					// When opt1 is 2, the animal stops at each intermediate waypoint and waits for
					// the next GoNextCheck.
					if (Config.currentMISSION.opt1 == 2) {
						stepAnim = 0;
						myAnim.CrossFade(SheepOrWolfAnim("idle"));
						isAlmostOut = false;
					}
				} else {
					isOut = true;
					myMission.OneMore();
					stepAnim = 0;
					thisRigidbody.isKinematic = true;
					myAnim.CrossFade(SheepOrWolfAnim("idle"));
				}
			}
		}
	}
	
	public void GoNextCheck()
	{
		if (stepAnim == 2) return;
		// check counts moves. When opt1 is not 1, the first move runs at MAXSPEED 0.11 and later
		// ones walk at 0.05, with the speed set inside SheepOrWolfAnim.
		check ++;
		isAlmostOut = true;
		stepAnim = 2;
		myAnim.CrossFade(SheepOrWolfAnim("run"));
		currentSpeedMove = 0;
		
		if (Config.currentMISSION.opt1 == 2) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	public void Attack()
	{
		if (stepAnim == 1 || stepAnim == 2) return;
		stepAnim = 1;
		countTime = 0;
		myAnim.CrossFade(SheepOrWolfAnim("attack"));
		
		if (Config.currentMISSION.opt1 == 1) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	private float moveGo(Vector3 goal)
	{
		myParam2Point.calculParam(thisTransform.position, vGoal, thisTransform.eulerAngles.y);
		
		// Speed is distanceXZ/45, capped at MAXSPEED per physics step, so at MAXSPEED 0.1 any
		// distance beyond 4.5 gives full speed. Turn is angleXZ/45, capped at MAXTURN degrees, and
		// is added to the yaw.
		float goalSpeedMove = Mathf.Clamp(myParam2Point.distanceXZ / 45f, -MAXSPEED, MAXSPEED);
		float goalTurn = Mathf.Clamp(myParam2Point.angleXZ / 45f, -MAXTURN, MAXTURN);
		
		// Speed eases toward its target at a rate of 6 per second, starting from the 0 set in
		// GoNextCheck.
		currentSpeedMove = Mathf.Lerp(currentSpeedMove, goalSpeedMove, Time.fixedDeltaTime * 6.0f);
		thisRigidbody.MovePosition(thisTransform.position + thisTransform.TransformDirection( new Vector3(0, 0, currentSpeedMove)));
		
		Vector3 angles = thisTransform.eulerAngles;
		angles.y += goalTurn;
		thisRigidbody.MoveRotation(Quaternion.Euler( angles ));
		
		return myParam2Point.distanceXZ;
	}
	
	private void Death()
	{
		isOut = true;
		myMission.OneMore();
		GetComponent<Animation>()[SheepOrWolfAnim("death")].speed = 2.0f;
		myAnim.CrossFade(SheepOrWolfAnim("death"));
		// Freezing X and Z rotation keeps the body upright while it dies.
		thisRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}
	
	void OnCollisionEnter(Collision check)
	{
		if (Config.Step != 1 || isOut) return;
		if (check.gameObject.layer == 8) {
			myMission.TouchObject();
			Death();
		}
	}
	
	string SheepOrWolfAnim(string anim)
	{
		if (anim == "idle")
		{
			if (Config.currentMISSION.opt1 == 1) {
				return "idleLookAround";
			}else{
				return "idle1";
			}
		}
		else if (anim == "run")
		{
			if (Config.currentMISSION.opt1 == 1) {
				return "run";
			} else {
				if (check == 1) {
					MAXSPEED = 0.11f;
					return "run";
				} else {
					MAXSPEED = 0.05f;
					return "walk";
				}
			}
		}
		else if (anim == "death")
		{
			if (Config.currentMISSION.opt1 == 1) {
				return "death";
			}else{
				return "death";
			}
		}
		else if (anim == "attack")
		{
			if (Config.currentMISSION.opt1 == 1) {
				return "standBite";
			}else{
				return "idle1";
			}
		}
		return string.Empty;
	}
}
