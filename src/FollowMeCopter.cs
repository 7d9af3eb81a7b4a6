/*
 * Drives an AI helicopter along a chain of ParcoursInit waypoints and fails the mission if the
 * player's helicopter falls too far behind it. Start finds the objects it needs by name. Update
 * first waits out an optional start delay; then, each frame while Config.Step is 1, it measures
 * the XZ gap, steers toward the current waypoint and advances when close enough. At a waypoint
 * with no successor the helicopter stops and stars are awarded from the largest gap. The win is
 * reported two seconds later while the blades spin down.
 */
using UnityEngine;

public class FollowMeCopter : MonoBehaviour {
	public
	float DistanceFailed = 2f;
	public AudioClip heliStop;

	private float distance = 1000;
	private ParcoursInit currentPos;
	private AiPointToPointMove myPointToPointMove;
	private AiMove aiMove;
	private Vector3 vGoal;
	private Transform myHeli;
	private Transform aiHeli;
	private float maxDistance = 0f;
	private  bool isFinnished = false;
	private string Msg10 = "干得好";
	private string Msg1 = "试着跟着直升机 !";
	private Write myWrite;
	private bool once = false;
	private float wait1sec = 0f;
	private Vector2 v2Heli;
	private Vector2 v2Car;
	private HeliRotateY rotatePale1;
	private HeliRotateX rotatePale2;

	private float velocity2;
	private float velocity3;

	public float waitBegin;
	private float countBegin;

	private ManageMission manageMission;

	public Transform ForcePosHeli;

	void Start () {
		wait1sec = 0f;
		Config.winScore = "0";
		Config.currentScore = -1f;
		distance = 1000;
		isFinnished = false;
		maxDistance = 0f;
		GetComponent<AudioSource>().volume = 0.8f;
		once = false;

		currentPos = (ParcoursInit)GameObject.Find ("ParcoursPos1").GetComponent(typeof (ParcoursInit));

		aiHeli = GameObject.Find ("AI").transform;
		myHeli = GameObject.Find ("Player").transform;

		myPointToPointMove = (AiPointToPointMove)GetComponent (typeof (AiPointToPointMove));
		aiMove = (AiMove)GetComponent (typeof (AiMove));


		vGoal = currentPos.transform.position;

		myWrite = (Write)GameObject.Find ("Main Camera").GetComponent(typeof (Write));

		v2Heli = Vector2.zero;
		v2Car = Vector2.zero;

		rotatePale1 =  (HeliRotateY)GameObject.Find ("ai_pale1").GetComponent(typeof(HeliRotateY));
		rotatePale2 =  (HeliRotateX)GameObject.Find ("ai_pale2").GetComponent(typeof(HeliRotateX));

		myWrite.ecrireTopLeft (Msg1, 0, true);

		manageMission = GameObject.Find ("Missions").GetComponent<ManageMission>();

		myWrite.InstructionMsg ("那辆车开错了。叛徒在直升机上。跟随直升机!", 10f, 0.5f);
	}

	void Update () {

		// When waitBegin is non-zero, countBegin builds up during Step 1 until it equals waitBegin
		// exactly, and from then on this check is skipped for good.
		if (waitBegin != 0) {
			if (countBegin != waitBegin && Config.Step == 1) {
				countBegin += Time.deltaTime;
				if (countBegin > waitBegin)
					countBegin = waitBegin;
				else
					return;
			}
		}
		if (Config.Step != 1 || isFinnished) {
			if (isFinnished) {
				// After the route ends, each blade speed eases toward 20 with a smooth time of 1.8
				// seconds.
				rotatePale1.setSpeedAbs (Mathf.SmoothDamp (rotatePale1.getSpeed (), 20f, ref velocity2, 1.8f));
				rotatePale2.setSpeedAbs (Mathf.SmoothDamp (rotatePale2.getSpeed (), 20f, ref velocity3, 1.8f));
			}
			return;
		}

		// The AI helicopter's sound starts on the first frame that gets past both waits.
		if (!once) {
			once = true;
			aiHeli.GetComponent<AudioSource> ().Play ();
		}

		v2Heli.x = myHeli.position.x;
		v2Heli.y = myHeli.position.z;
		v2Car.x = aiHeli.position.x;
		v2Car.y = aiHeli.position.z;
		// For example, a raw gap of 4.2 floors to 4 and gives 2.67, which exceeds the default
		// DistanceFailed of 2.
		distance = Mathf.Floor (Vector2.Distance (v2Heli, v2Car))/1.5f;
	
		// The first three seconds of active play are a grace period with no failure check and no
		// score update.
		if (wait1sec < 3f) {
			wait1sec += Time.deltaTime;
		} else {
			if (distance > DistanceFailed && Config.Step == 1)
				missionFailed ();
			if (distance > maxDistance)
				maxDistance = distance;
			Config.currentScore = maxDistance;
			Config.winScore = distance.ToString ("F1");
		}

		// HELI ROUTE
		float dis = myPointToPointMove.go (vGoal);

		if (dis < currentPos.minDistanceOK) {
			// With several successors one is picked at random, with one it is followed, and with
			// none the route ends.
			if (currentPos.nextId.Length > 1) {
				currentPos = (ParcoursInit)currentPos.nextId [Random.Range (0, currentPos.nextId.Length)].GetComponent (typeof(ParcoursInit));
			} else if (currentPos.nextId.Length == 1) {
				currentPos = (ParcoursInit)currentPos.nextId [0].GetComponent (typeof(ParcoursInit));
			} else {
				
				isFinnished = true;
				aiMove.AllStop ();
				GetComponent<Rigidbody> ().isKinematic = true;

				GetComponent<AudioSource>().clip = heliStop;
				GetComponent<AudioSource>().volume = 0.8f;
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().Play();

				myWrite.ecrireTopLeft (Msg10, 2, false);


				float score = maxDistance;

				// A smaller largest gap earns more stars: with star3 at 10 and star2 at 20, a
				// maxDistance of 12 gives 2 stars.
				if (score <= Config.currentMISSION.star3)
					Config.winNbStar = 3; 
				else if (score <= Config.currentMISSION.star2)
					Config.winNbStar = 2; 
				else
					Config.winNbStar = 1;

				Config.winScore = score.ToString ("F1");
				Invoke ("Endmission", 2f);


				// If an end pose is assigned, its position and rotation are copied into Config.
				if (ForcePosHeli) {
					Config.ForcePositionCopter = ForcePosHeli.position;
					Config.ForceRotationCopter = ForcePosHeli.rotation;
				}
				
			}

			vGoal = currentPos.transform.position;
		}
	}



	void missionFailed(){
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "您已被超越...";

		manageMission.LostMission ();
	}

	void Endmission(){
		manageMission.WinMission ();
	}

}
