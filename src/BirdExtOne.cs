/*
 * Drives one bird that idles until the player comes within MinDistance, then flies it between two
 * waypoints. The first approach sends it to firstCHECK, marks it isOut and reports to the BirdExt
 * on the Mission object; on arrival it retargets to verylastCHECK and lands there. A later
 * approach while isOut sends it straight to verylastCHECK. FixedUpdate switches on AnimStep (0
 * idle, 2 flying), with IdleStep as the sub-phase inside each.
 */
using UnityEngine;

public class BirdExtOne : MonoBehaviour {

	AudioSource thisAudio;
	public bool isOut;



	Transform thisTransform;

    public int ID;
    public float HauteurY = 7;

    public float RotateY = 40;
    public float MinDistance = 7;

    Animation myAnim;
	int AnimStep;

	//0=wait
	//2=fly

	Transform myHeli;



	float myCount;
	int IdleStep;
	//0=wait
	//1=idle2

	Vector3 currentGoal;

	public float vitesseZ;



	Param2Point myParam2Point;
	Vector3 tmpAngle;
	Vector3 moveVel;

	bool hauteurOK = false;


	public AudioClip[] birdSound;
	public AudioClip flySound;
	float myCounter=0;

	public Transform firstCHECK;//DEBUT
	public Transform verylastCHECK;//FIN
	
	BirdExt myMission;

	float defaultPanLevel;

	void Start () {
		AnimStep=0;
		// Seeding both timers from ID staggers the birds. ID 0 gives its first call after 4 s and
		// its first idle switch after 6.1 s; ID 1 gives 2 s and 5.1 s.
		myCount=ID;
		myCounter=((ID+1)*2);
		hauteurOK=false;
		IdleStep=0;

		thisAudio=GetComponent<AudioSource>();

		isOut=false;
		
		myMission= (BirdExt) GameObject.Find("Mission").GetComponent(typeof(BirdExt));

		thisTransform=transform;
		myAnim= GetComponent<Animation>();

		myHeli=GameObject.Find("Player").transform;
		myParam2Point=new Param2Point();
		
		GetComponent<Animation>()["idle1"].time=ID;
		myAnim.Play("idle1");

		defaultPanLevel=thisAudio.spatialBlend;
	}

	void FixedUpdate () {

		switch(AnimStep){

			case 0://idle


			myCounter+=Time.fixedDeltaTime;
			myCount+=Time.fixedDeltaTime;
			
			
			if(Config.Step==1 || Config.Step==5 ){
				// Resetting to -2 spaces the calls about 8 seconds apart. The default blend is
				// restored here because flying sets it to 0.5.
				if(myCounter>6){
					myCounter=-2;
					if(thisAudio.isPlaying)thisAudio.Stop();
					thisAudio.spatialBlend=defaultPanLevel;
					thisAudio.clip=birdSound[Utils.nbRandom(birdSound.Length)];
					thisAudio.Play();
				}
			}

			if(IdleStep==0 && myCount>6.1f){
				IdleStep=1;
				myCount=0;
				if(Utils.nbRandom(2)==0){
					myAnim.CrossFade("idle2");
				}else{
					myAnim.CrossFade("idle3");
				}
			}else if(IdleStep==1 && myCount>0.5f){
				IdleStep=0;
				myCount=0;
				myAnim.CrossFade("idle1");
			}

			// Both approach branches cross-fade to goToFly and enter state 2. Only the first, with
			// isOut still false, credits the mission, so each bird is counted once.
			float aDist=	Vector3.Distance(myHeli.position,thisTransform.position);
			
			if(!isOut && aDist<MinDistance){
				currentGoal=firstCHECK.position;
				hauteurOK=false;
				
				myAnim.CrossFade("goToFly");
				AnimStep=2;
				myCount=0;
				IdleStep=0;

				myCounter=0;
				if(thisAudio.isPlaying)thisAudio.Stop();
				thisAudio.spatialBlend=0.5f;
				thisAudio.clip=flySound;
				thisAudio.Play();
				
				isOut=true;

				//un sur bonne position
				myMission.OneMore();
				
			}else if(isOut && aDist<MinDistance){
				currentGoal=verylastCHECK.position;
				hauteurOK=false;
				
				myAnim.CrossFade("goToFly");
				AnimStep=2;
				myCount=0;
				IdleStep=0;
				myCounter=0;
				if(thisAudio.isPlaying)thisAudio.Stop();
				thisAudio.spatialBlend=0.5f;
				thisAudio.clip=flySound;
				thisAudio.Play();
			}

			break;

			case 2://fly


			// Take-off: speed ramps linearly from 0 to 35 over 0.6 s, while the height code below
			// climbs 3 units per second.
			if(IdleStep==0){//attend
				myCount+=Time.fixedDeltaTime;
				if(myCount>0.6f){
					IdleStep=1;
					myAnim.CrossFade("fly");
					vitesseZ=35;
				}else{
					vitesseZ=35*(myCount/0.6f);
				}
				
				//vol
			}else if(IdleStep==1 && myParam2Point.distanceXZ<6){
				// Reaching firstCHECK retargets to verylastCHECK and restarts the height approach;
				// reaching the last check starts the landing.
				if(currentGoal==firstCHECK.position){
					currentGoal=verylastCHECK.position;
					hauteurOK=false;
				}else{
					//fin
					IdleStep=2;
					myCount=0;
					myAnim.CrossFade("landing");
					vitesseZ=35;
				}

			}else if(IdleStep==2 && myParam2Point.distanceXZ<1){
				
				// Clears the bank roll before going back to idle.
				tmpAngle=thisTransform.eulerAngles;
				tmpAngle.z=0;
				thisTransform.eulerAngles=tmpAngle;
				
				AnimStep=0;
				IdleStep=0;
				myCount=0;
				myAnim.CrossFade("idle1");
				return;
			}
			
			myParam2Point.calculParam(thisTransform.position,currentGoal,thisTransform.eulerAngles.y);
			
			tmpAngle=thisTransform.eulerAngles;
			
			// The bird always yaws at RotateY degrees per second toward the target's side. Roll
			// moves at 70 degrees per second until within 10 degrees of the negated bearing, then
			// is set to it, clamped to 0..30 or -30..0.
			if(myParam2Point.angleXZ<0){
				tmpAngle.y=thisTransform.eulerAngles.y-RotateY*Time.fixedDeltaTime;
				
				if(Mathf.Abs(tmpAngle.z+myParam2Point.angleXZ)>10){
					tmpAngle.z=tmpAngle.z+70*Time.fixedDeltaTime;
				}else{
					
					tmpAngle.z=Mathf.Clamp(-myParam2Point.angleXZ,0,30);
				}
				
			}else{
				tmpAngle.y=thisTransform.eulerAngles.y+RotateY*Time.fixedDeltaTime;
				
				if(Mathf.Abs(tmpAngle.z+myParam2Point.angleXZ)>10){
					tmpAngle.z=tmpAngle.z-70*Time.fixedDeltaTime;
				}else{
				
				
				tmpAngle.z=Mathf.Clamp(-myParam2Point.angleXZ,-30,0);
				}
				
			}
			
			
			thisTransform.eulerAngles=tmpAngle;
			
			moveVel=thisTransform.position;
			// Moves forward along the yaw in the XZ plane; at yaw 90 all of vitesseZ goes to +x.
			moveVel.x+=vitesseZ*Time.fixedDeltaTime*Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
			moveVel.z+=vitesseZ*Time.fixedDeltaTime*Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
			
			if(IdleStep==0){
				moveVel.y+=3*Time.fixedDeltaTime;
			}else{
				// Height approaches the goal's y at HauteurY per second, snapping to it and
				// latching hauteurOK once it passes; y is then left alone until the next retarget.
				if(!hauteurOK){
					if(moveVel.y<currentGoal.y){
						
						moveVel.y+=HauteurY*Time.fixedDeltaTime;
						
						if(moveVel.y>currentGoal.y){
							hauteurOK=true;
							moveVel.y=currentGoal.y;
						}
					}else if(moveVel.y>currentGoal.y){
				
						moveVel.y-=HauteurY*Time.fixedDeltaTime;
						
						if(moveVel.y<currentGoal.y){
							hauteurOK=true;
							moveVel.y=currentGoal.y;
						}

					}
				}

			}
			thisTransform.position=moveVel;
			
			break;
		}
		
	}
	
}
