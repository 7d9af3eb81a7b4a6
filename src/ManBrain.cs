using UnityEngine;

/// <summary>
/// stepAnim states: 0/1 idle and waving, 2 walk to ladder, 22 turn to face it, 3 climb, 10 aboard
/// (no case, so idle), 11 walk off, 12 stand, -1 dead.
/// </summary>
public class ManBrain : MonoBehaviour {

	public float MAXSPEED = 0.3f;
	public float MAXTURN = 2;
	float coefSpeedClimb = 1.8f;
	float coefSpeedWalk = 1.9f;
	private Animator myAnim;
	public GameObject HidePerso;
	public int stepAnim;
	public AudioSource audioDeath;

	private Transform thisTransform;
	private Transform myHeli;
	private Param2Point myParam2Point;
	private Transform ladderCheck;
	private Vector3 vGoal;
	private RescueHeli myMission;

	private float countTime;
	private float currentSpeedMove;
	private float currentSpeedTurn;

	private float nbRandom;

	private float currentY;



	// Use this for initialization
	void Awake () {
		myMission = transform.parent.GetComponent<RescueHeli>();
		myAnim = GetComponent<Animator>();
		myAnim.Play("idle3");
		stepAnim = 0;
		countTime = 2;
		thisTransform = transform;
		myParam2Point = new Param2Point();
		ladderCheck = GameObject.Find("PlayerLadder").transform;
		myHeli = GameObject.Find("Player").transform;
		nbRandom = 1;
		GetComponent<AudioSource>().volume = 0.7f;
	}
	
	// Update is called once per frame
	void Update () {

		// The goal is 0.45 behind the ladder check and is recomputed each frame, so it follows the
		// helicopter.
		vGoal = ladderCheck.position-ladderCheck.forward*0.45f;
		// faire les déplacements
		// tourner Attendre la Fin de l'animation 
		switch (stepAnim){
			case 0 : // faire au hasard un geste
				countTime+=Time.deltaTime;
				// Random.Range(0,3) gives 0, 1 or 2, so waves come 3 to 5 s apart. The first wave
				// comes after about 2 s, since countTime starts at 2.
				if (countTime>3+nbRandom){
					countTime = 0;
					stepAnim = 1;
					myAnim.CrossFade("waving",0.3f);
					GetComponent<AudioSource>().Play();
				}
				break;
			case 1 : // attendre la fin de l'affirmation
				countTime+=Time.deltaTime;
				if (countTime>=2.5f){
					countTime = 0;
					stepAnim = 0;
					myAnim.CrossFade("idle3",0.3f);
					nbRandom = Random.Range(0,3);
				}
				break;
			case 2 : // fait avancer le personnage vers l'échelle
				float distance = moveGo(vGoal);
				// Within 0.2 units the animation slows to 0.2 while he turns to face the ladder.
				if(distance<0.2f){
					stepAnim = 22;
					myAnim.speed = 0.2f;
				}				
				break;
			case 3 : // Fait grimper l'échelle
				ClimbLadder();
				// Climbing ends once he is 2 units or less below the goal.
				if(vGoal.y - thisTransform.position.y<=2){ // taille du Man 2.2!
					SafeInCopter();
				}
			break;
			case 11 : // va vers l'hélico
				float distanceLanding = moveGo(myHeli.position+myHeli.right*10);
				Debug.DrawLine(myHeli.position,myHeli.position+myHeli.right*10);
				if(distanceLanding<1){
					stepAnim = 12;
					myAnim.speed = 1;
					myAnim.CrossFade("idle3",0.3f);
				}
			break;
			case 22 : // correction de position!
				bool isOkToClimb = movePositonCorrect();
				if(isOkToClimb){
					stepAnim = 3;
					countTime = 0;
					myAnim.speed = coefSpeedClimb;
					myAnim.CrossFade("climbing",0.3f);
					// The climb offset starts from his current height so he does not snap. He
					// rises 0.55*1.8 = 0.99 units per second.
					currentY = thisTransform.position.y-vGoal.y;
				}
			break;
		}
	}
	// permet de lancer le déplacement vers l'échelle
	public void GoLadder() {
		stepAnim = 2;
		// The collider is removed before he walks, so nothing can hit him through it during the
		// approach.
		Destroy (GetComponent<Collider>());
		myAnim.CrossFade("walking",0.1f);
		myAnim.speed = coefSpeedWalk;
		currentSpeedMove = 0;
		currentSpeedTurn = 0;
	}
	void ClimbLadder() {
		// accorder le personnage avec l'échelle avant de faire monter le personnage
		currentY+=Time.deltaTime*0.55f*coefSpeedClimb;
		Vector3 vTmp = vGoal;
		vTmp.y+=currentY;
		thisTransform.position = vTmp;
	}

	// permet de monter dans l'heli (envoyer le signal au gestionnaire de la mission
	private void SafeInCopter() {
		myMission.SafeInCopter();
		stepAnim = 10;
		HidePerso.SetActive(false);
	}
	// Fait sortir le personnage de l'heli
	public void OutCopter() {
		stepAnim = 11;
		HidePerso.SetActive(true);
		myAnim.Play("walking");
		thisTransform.eulerAngles = myHeli.eulerAngles + Vector3.up*130;
		// He appears 1.5 units to the heli's right and 0.8 units below, turned 130 degrees from
		// its heading.
		thisTransform.position = myHeli.position+myHeli.right*1.5f-myHeli.up*0.8f;
	}

	private bool movePositonCorrect() {
		float goal = ladderCheck.eulerAngles.y;
		float actual = thisTransform.eulerAngles.y;
		actual = Mathf.LerpAngle(actual,goal,Time.deltaTime*7);
		Vector3 vTmp = thisTransform.eulerAngles;
		vTmp.y = actual;
		thisTransform.eulerAngles = vTmp;
		// Climbing may start only when he is within 4 degrees of the ladder's yaw.
		return Mathf.Abs(Mathf.DeltaAngle(actual,goal))<4;
	}

	//move the man with Anim!

	float moveGo(Vector3 goal){
		myParam2Point.calculParam(thisTransform.position, goal,thisTransform.eulerAngles.y);
		// The walk factor is 0.5×distance, clamped to 0.6–1, so it is full speed from 2 units. The
		// turn reaches full rate at an angleXZ of 35.
		float goalSpeedMove = Mathf.Clamp(myParam2Point.distanceXZ*0.5f,  0.6f,1);
		float goalSpeedTurn = Mathf.Clamp(myParam2Point.angleXZ/35,-1,1);
		currentSpeedTurn = Mathf.Lerp(currentSpeedTurn,goalSpeedTurn,Time.deltaTime*4);
		Vector3 vTmp = thisTransform.eulerAngles;
		vTmp.y+=currentSpeedTurn*Time.deltaTime*MAXTURN;
		thisTransform.eulerAngles = vTmp;
		
		currentSpeedMove = Mathf.Lerp(currentSpeedMove,goalSpeedMove,Time.deltaTime*4);
		myAnim.speed = Mathf.Clamp01(currentSpeedMove*1.2f);
		Vector3 v3Tmp = thisTransform.position;
		// Sin drives x and cos drives z, so yaw 0 walks along +z. The top speed is 1×0.3×1.9 =
		// 0.57 units/s.
		v3Tmp.x+=currentSpeedMove*Time.deltaTime*MAXSPEED*coefSpeedWalk*Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		v3Tmp.z+=currentSpeedMove*Time.deltaTime*MAXSPEED*coefSpeedWalk*Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		thisTransform.position = v3Tmp;
		
		return myParam2Point.distanceXZ;
	}

	// the Man dies when touched by boat/Helico
	void Death(){
		stepAnim = -1;
		myAnim.CrossFade("death",1);
		audioDeath.Play();
		Invoke ("TellManDeath",1);
	}

	void TellManDeath(){
		myMission.DeathMan();
	}

	void OnTriggerEnter (Collider check) {
		// check if the man Death
		if(check.gameObject.layer == 8 && stepAnim >= 0){ 
			Death();
		}
	}
}
