/*
 * Steers a boat along a chain of AIChecks while keeping it on the water. Each physics step,
 * CheckHeight casts two downward rays, one under the boat and one 70 units ahead, and the hits set
 * the boat's pitch and height. moveGo then turns and pushes the boat toward the current check.
 * Within minDistanceOK the boat moves on to nextId, and at the end of the chain ForceFinnish stops
 * all of this.
 */
using UnityEngine;

public class BoatMove : MonoBehaviour {

	public AIChecks firstCheck;
    float currentSpeedMove;
    float currentSpeedTurn;
    public float MAXSPEED = 1;
    public float MAXTURN = 5;

	AIChecks currentCheck;
	public bool isFinnish;
	Vector3 vGoal;

	Param2Point myParam2Point;
	Param2Point myParam2Point2;

	Transform thisTransform;
	Rigidbody thisR;

	public Transform watterEffect;

	Vector3 heigthwaterT;
	Vector3 heigthwaterB;

	/// <summary>
	/// Mask for layer 4 only, so the rays hit nothing else.
	/// </summary>
	int layerMaskGun=1<<4;

	// Use this for initialization
	void Awake(){

		myParam2Point=new Param2Point();
		myParam2Point2=new Param2Point();

		currentCheck=firstCheck;

		vGoal=currentCheck.transform.position;
	
		thisTransform=transform;
		thisR=GetComponent<Rigidbody>();

	}

	// Update is called once per frame
	void FixedUpdate () {

		if(isFinnish){
			return;
		}

		CheckHeight();

		myParam2Point2.calculParam(heigthwaterB,heigthwaterT,0);

		Vector3 aV=thisTransform.eulerAngles;
		// Pitch eases toward the slope between the two hit points.
		aV.x=Mathf.LerpAngle(aV.x,myParam2Point2.angleXY,Time.fixedDeltaTime*4);
		thisTransform.eulerAngles=aV;

		aV=thisTransform.position;
		// Height eases toward 2 units above the water under the boat.
		aV.y=Mathf.Lerp(aV.y,heigthwaterB.y+2,Time.fixedDeltaTime*4);
		thisTransform.position=aV;


		float aMin=moveGo(vGoal);

		if(aMin<currentCheck.minDistanceOK){
			
			if(currentCheck.nextId!=null){
				currentCheck=currentCheck.nextId;
				vGoal=currentCheck.transform.position;
			}else{
				ForceFinnish();
			}
		}
	}

	void CheckHeight(){

		// Rays start 20 units up and reach 50, so they find a surface up to 30 units below the
		// boat; on a miss the previous hit point is kept.
		Ray aRay = new Ray(thisTransform.position+Vector3.up*20+thisTransform.forward*70, Vector3.down);

		RaycastHit hit;
		
		if(Physics.Raycast (aRay, out hit,50,layerMaskGun)){
			heigthwaterT=hit.point;
		}

		aRay = new Ray(thisTransform.position+Vector3.up*20, Vector3.down);

		if(Physics.Raycast(aRay, out hit,50,layerMaskGun)){
			heigthwaterB=hit.point;

			watterEffect.position=hit.point+Vector3.up*0.2f+thisTransform.forward*2;
			watterEffect.up=hit.normal;
		}
	}

	/// <summary>
	/// Only the first call acts: it stops FixedUpdate for good and sets the audio pitch to 0.9.
	/// </summary>
	public void ForceFinnish(){
	
		if(isFinnish){
			return;
		}

		isFinnish=true;
		GetComponent<AudioSource>().pitch=0.9f;

	}

	float moveGo(Vector3 goal){
		
		myParam2Point.calculParam(thisTransform.position,goal,thisTransform.eulerAngles.y);
		
		//ACCELERATION

        float GoodSpeed = 1;
        // Turn demand is the bearing divided by 35, clamped to -1..1; 17.5 degrees gives 0.5, and
        // 35 or more gives a full turn.
        float GoodTurn = Mathf.Clamp(myParam2Point.angleXZ / 35, -1, 1);


        //Turn
        currentSpeedTurn = Mathf.Lerp(currentSpeedTurn, GoodTurn, Time.fixedDeltaTime * 4);
        Vector3 aV = thisTransform.eulerAngles;
        // Yaw changes by at most MAXTURN degrees per second.
        aV.y += currentSpeedTurn * Time.fixedDeltaTime * MAXTURN;
        thisR.MoveRotation(Quaternion.Euler(aV));


        //Move
        currentSpeedMove = Mathf.Lerp(currentSpeedMove, GoodSpeed, Time.fixedDeltaTime * 4);
        Vector3 aV2 = thisTransform.position;

        aV2.x += currentSpeedMove * Time.fixedDeltaTime * MAXSPEED * Mathf.Sin(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
        aV2.z += currentSpeedMove * Time.fixedDeltaTime * MAXSPEED * Mathf.Cos(thisTransform.eulerAngles.y * Mathf.Deg2Rad);

        thisR.MovePosition(aV2);

        // This distance was measured before this step's move.
        return myParam2Point.distanceXZ;
    }
}
