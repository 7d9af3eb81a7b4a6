/*
 * Flies a Rigidbody helicopter from analog inputs, runs its engine and rotor state, and decides
 * when it lands or crashes. Callers set raw inputs through the SetForce methods. Each FixedUpdate,
 * ManageInput eases them into smoothed values in [-1,1], and the Lift, Move, Strafe and Tilt steps
 * turn those into forces and a directly set attitude while airborne. Collision and trigger
 * callbacks switch between ground and air through statusGround, or end the flight through
 * setCrash. After a crash the physics steps stop until RepairRespawnHeli restores the detached
 * parts and calls InitHeli.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelicopterController : MonoBehaviour {
	#region ACCELERATION
	[Header("ACCELERATION")]
	public float ALTITUDE_ACC = 12;
	public float FORWARD_ACC = 100;
	public float TURN_ACC = 10;
	public float STRAFE_ACC = 30;
	public float FORWARD_TILT_ACC = 20;
	public float TURN_TILT_ACC = 30;
	public float STRAFE_TILT_ACC = 15;
	public float turnTiltForcePercent = 2;
	#endregion ACCELERATION

	#region MAX SPEED
	[Header("MAX SPEED")]
	public float FORWARD_MAXSPEED = 30;
	float STRAFE_MAXSPEED = 12;
	float BACKWARD_MAXSPEED = 12;
	public float TURN_MAXSPEED = 1;
	float LAND_MAXSPEED = 13;
	float CRASH_LAND_MAXSPEED = 13;
	float CRASH_MAXSPEED = 25;
	#endregion MAX SPEED

	#region INERTIE
	[Header("INERTIE ACC")]
	public float FORWARD_INERTIE_ACC = 1;
	public float TURN_INERTIE_ACC = 2;
	public float STRAFE_INERTIE_ACC = 5;
	public float ALTITUDE_INERTIE_ACC = 2;
	[Header("INERTIE ATT")]
	public float FORWARD_INERTIE_ATT = 2;
	public float TURN_INERTIE_ATT = 2;
	public float STRAFE_INERTIE_ATT = 2;
	public float ALTITUDE_INERTIE_ATT = 2;
	#endregion INERTIE
	
	[Header("Speed")]
	public float SpeedForward;
	public float SpeedForward01;
	public float SpeedTurn;
	public float SpeedStrafe;
	public float SpeedAltitude;
	public float SpeedTotal;
	public float SpeedEngine;
	public float SpeedPale;
	#region ETC
	[Header("Status")]
	public bool IsOnGround = true;
	/// <summary>
	/// Holds one of the Engine_ constants; the code treats values above zero (START, READY, MAX) as
	/// a running engine.
	/// </summary>
	public int EngineStatus = Engine_OFF;
	public bool IsCrashing;
	public bool CrashWater;
	public bool ForceStopEngine;
	public bool CanCrash = true;
	public float GroundDistance;
	public bool IsPaleContact;

	[Header("Config")]
	public float rotatePaleStart = 90;
	public float rotatePaleIdle = 50;
	public float rotatePaleForce = 50;
	public float rotatePale2Percent = 2;
	public float forceUp_turbulance = 0.5f;
	public float forceTurn_turbulance = 0.5f;
	public float StatusEngineIdlePercent = 0.5f;
	public float CoefPaleTurnSlow = 1;
	
	[Header("Input")]
	public float forceAltitude;
	public float forceForward;
	public float forceStrafe;
	public float forceRight;
	public float tempestRight;
	/// <summary>
	/// Smoothed turn (x) and forward (y) commands, each kept in [-1,1] by ManageInput.
	/// </summary>
	public Vector2 hMove = Vector2.zero;
	/// <summary>
	/// Smoothed roll (x) and pitch (y) in degrees, which TiltProcess writes straight into the local
	/// rotation.
	/// </summary>
	Vector2 hTilt = Vector2.zero;
	
	public AudioSource SoundPale;
	public AudioSource SoundStartStopCrash;
	public AudioSource SoundGroundHit;
	public AudioClip audioStart, audioStop, audioCrash;
	
	public HeliRotorController MainRotorController;
	public HeliRotorController MainRotorController2;
	public HeliRotorController SubRotorController;
	public Transform CenterMass;
	public GameObject FireEffect;
	public SparksEffect SparksEffects;
	public Transform SplashEffect;
	public Transform Pale1ColForSparks;
	public List<GameObject> DetachDetailObject;
	public List<GameObject> DetachDetailObjectClone;

	public GameObject PropSlow, PropFast;
	public GameObject PropSlow2, PropFast2;

	public float ForceDrag;
	
	Rigidbody HelicopterRigid;
	Transform HelicopterTransform;

	ManageMission manageMission;
	Write myWrite;

	/// <summary>
	/// Off, stop and ground idle are negative and the running states are positive, so checks such
	/// as EngineStatus &gt; 0 and EngineStatus &lt;= Engine_READY rely on this ordering.
	/// </summary>
	const int Engine_OFF = -3, Engine_IDLEGROUND = -1, Engine_STOP = -2, Engine_START = 1, Engine_READY = 2, Engine_MAX = 3;
	
	float hStrafe, hAltitude, hTurn;
	float baseGravity = 15;
	/// <summary>
	/// Target height for the hover correction in LiftProcess, moved by ManageInput while climbing
	/// or descending.
	/// </summary>
	float goalHeight;
	/// <summary>
	/// countTurb1–3 are phases in radians wrapped at 2π, and addTurbX/Y are the angle offsets they
	/// produce for TiltProcess.
	/// </summary>
	float countTurb1, countTurb2, countTurb3, addTurbY, addTurbX;
	
	int layerMaskGun;

	float initDrag;
	float initAngularDrag;

	GameObject fireEffect;
	float FORWARD_MAXSPEED_SQUARE;

	Vector3 paleContactPos;
	float initAnguladrag;

	public Terrain terrain;

	public int NbCollision;
	#endregion ETC
	void Awake(){
		HelicopterRigid = GetComponent<Rigidbody>();
		initDrag = GetComponent<Rigidbody>().drag;
		initAngularDrag = GetComponent<Rigidbody>().angularDrag;
		HelicopterTransform = transform;
		HelicopterRigid.centerOfMass = CenterMass.localPosition;
		initAngularDrag = GetComponent<Rigidbody>().angularDrag;
		// Taken as a positive value, so an engine at SpeedEngine == baseGravity with no altitude
		// input exactly cancels gravity in LiftProcess.
		baseGravity = -Physics.gravity.y;

		// Bits for layers 4, 9 and 12, used only by the downward ray in RaycastProcess.
		layerMaskGun = (1 << 4) + (1 << 9) + (1 << 12);

		// Both objects are looked up by name and must exist in the scene, or Awake throws.
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

		// Cached once, so the velocity cap in FixedUpdate keeps the FORWARD_MAXSPEED value read
		// here.
		FORWARD_MAXSPEED_SQUARE = FORWARD_MAXSPEED * FORWARD_MAXSPEED;
		DetachDetailObjectClone = new List<GameObject>();


		SoundPale.volume = 0.7f;
		SoundStartStopCrash.volume = 0.7f;
	}

	void Start(){
		terrain = Terrain.activeTerrain;
		InitHeli();
	}
	/// <summary>
	/// Returns the helicopter to engine-off with zero motion and slow props, then re-derives every
	/// speed limit; Start and RepairRespawnHeli both call it.
	/// </summary>
	void InitHeli(){
		DetachDetailObjectClone.Clear();
		EngineStatus = Engine_OFF;
		ForceStopEngine = false;

		SpeedEngine = 0;
		goalHeight = HelicopterTransform.position.y;
		// Passes the current value, so the guard in statusGround returns at once and no ground or
		// air setup runs here.
		statusGround(IsOnGround);
		IsCrashing = false;
		CrashWater = false;
		SoundPale.Stop();
		SoundStartStopCrash.Stop();
		
		hMove = Vector2.zero;
		hStrafe = 0;
		hTurn = 0;
		hTilt = Vector2.zero;

		HelicopterRigid.drag = initDrag;
		HelicopterRigid.angularDrag = initAngularDrag;
		HelicopterRigid.velocity = Vector3.zero;
		HelicopterRigid.angularVelocity = Vector3.zero;
		HelicopterRigid.centerOfMass = CenterMass.localPosition;
		SparksEffects.DesactiveSparks();
		SetProp (false);
		NbCollision = 0;
		ChangeAllMaxspeed();
	}

	/// <summary>
	/// Order per step: input smoothing, engine ramp, then the air forces or the ground push, then
	/// rotor visuals, the ground ray and a speed cap.
	/// </summary>
	void FixedUpdate() {
		// Once crashed, the helicopter only carries its fire effect along, and no input or force
		// is processed.
		if (IsCrashing) {
			if (!CrashWater){
				fireEffect.transform.position = CenterMass.position;
			}
			return;
		}

		if (IsPaleContact) {
			SparksEffects.transform.position = paleContactPos;
		}
		
		if (!IsCrashing) {
			ManageInput();
		}
		else {
			SetForceReset();
		}
			
		// In the air, READY climbs at 3 units/s to baseGravity and becomes MAX; e.g. from an idle
		// 4.905 (gravity 9.81, 50%) it takes about 1.6 s.
		if (!IsOnGround) {
			if (EngineStatus == Engine_READY && SpeedEngine < baseGravity) {
				SpeedEngine += Time.deltaTime*3;
				if (SpeedEngine >= baseGravity) {
					SpeedEngine = baseGravity;
					EngineStatus = Engine_MAX;
				}
			}
			
			LiftProcess();
			MoveProcess();
			StrafeProcess();
			TiltProcess();
			SpeedTotal = HelicopterRigid.velocity.magnitude;
			if (SpeedTotal < LAND_MAXSPEED) {
				TurbulanceProcess();
			}
		}
		else {
			SpeedTotal = 0;
			// On the ground the engine spools to idle: START climbs at 5/s, IDLEGROUND winds down
			// at 10/s and STOP at 5/s to zero, which ends in OFF.
			if (EngineStatus == Engine_START && SpeedEngine < baseGravity * StatusEngineIdlePercent) {
				SpeedEngine += Time.deltaTime*5;
				if (SpeedEngine > baseGravity * StatusEngineIdlePercent) {
					EngineStatus = Engine_READY;
					SpeedEngine = baseGravity * StatusEngineIdlePercent;
					// Rotor loop sound starts only once idle speed is reached, not when START is
					// set.
					SoundPale.Play();
				}
			}
			else if (EngineStatus == Engine_IDLEGROUND && SpeedEngine > baseGravity * StatusEngineIdlePercent) {
				SpeedEngine -= Time.deltaTime*10;
				if (SpeedEngine < baseGravity * StatusEngineIdlePercent) {
					SpeedEngine = baseGravity * StatusEngineIdlePercent;
				}
			}
			else if (EngineStatus == Engine_STOP && SpeedEngine > 0) {
				SpeedEngine -= Time.deltaTime*5;
				if (SpeedEngine < 0) {
					EngineStatus = Engine_OFF;
					SpeedEngine = 0;
				}
			}

			GroundingProcess();
		}
		
		ModelProcess();
		RaycastProcess();
		
		//MaxSpeed修正
		if (HelicopterRigid.velocity.sqrMagnitude > FORWARD_MAXSPEED_SQUARE) {
			// Caps speed in every direction, not only forward, to FORWARD_MAXSPEED.
			HelicopterRigid.velocity = HelicopterRigid.velocity.normalized * FORWARD_MAXSPEED;
		}
	}

	/// <summary>
	/// Rotor spin follows altitude input, but while the engine is not at MAX it is capped by
	/// SpeedEngine; e.g. an engine at 0 with no input gives min(50, 0) = 0, a stopped rotor.
	/// </summary>
	void ModelProcess() {
		SpeedPale = rotatePaleIdle + forceAltitude * rotatePaleForce;
		if (EngineStatus <= Engine_READY){
			float maxPale = SpeedEngine * rotatePaleStart;
			if (forceAltitude > 0){
				maxPale += forceAltitude * rotatePaleForce;	
			}
			
			SpeedPale = Mathf.Min(SpeedPale, maxPale);
		}
		MainRotorController.RotarSpeed = SpeedPale;
		if (MainRotorController2) {
			MainRotorController2.RotarSpeed = SpeedPale;	
		}
		
		// Pitch rises with rotor speed and climb input but always stays in 0.7–1.4.
		SoundPale.pitch = Mathf.Clamp(SpeedPale/rotatePaleIdle + 0.2f * forceAltitude, 0.7f, 1.4f);

		SubRotorController.RotarSpeed = SpeedPale * rotatePale2Percent;
	}

	/// <summary>
	/// Three sines at 1.6, 2.7 and 3.1 rad/s never line up exactly, so the drift does not visibly
	/// repeat. With the defaults of 0.5, each sum reaches at most ±1.
	/// </summary>
	void TurbulanceProcess(){
		countTurb1 += Time.fixedDeltaTime * 1.6f;
		countTurb2 += Time.fixedDeltaTime * 2.7f;
		countTurb3 += Time.fixedDeltaTime * 3.1f;
		
		if (countTurb1 > Config.TwoPi) countTurb1 -= Config.TwoPi;
		if (countTurb2 > Config.TwoPi) countTurb2 -= Config.TwoPi;
		if (countTurb3 > Config.TwoPi) countTurb3 -= Config.TwoPi;
		
		// Vertical bob is applied as an acceleration, so it does not depend on mass.
		HelicopterRigid.AddForce(Vector3.up * (CosSinFast.Sine(countTurb1) + CosSinFast.Sine(countTurb3)) * forceUp_turbulance, ForceMode.Acceleration);
		
		// These become degree offsets on roll and pitch in TiltProcess instead of forces.
		addTurbX = (CosSinFast.Sine(countTurb1) + CosSinFast.Sine(countTurb2)) * forceTurn_turbulance;
		addTurbY = (CosSinFast.Sine(countTurb1) + CosSinFast.Sine(countTurb3)) * forceTurn_turbulance;
	}


	void MoveProcess(){
		SpeedForward = Vector3.Dot(HelicopterRigid.velocity, HelicopterTransform.forward);
		// Scaled by 1.1 so it reaches 1 slightly before top speed; e.g. 27 of 30 gives 0.99.
		SpeedForward01 = Mathf.Clamp01(Mathf.Abs(SpeedForward / FORWARD_MAXSPEED) * 1.1f);
		SpeedTurn = HelicopterRigid.angularVelocity.y;

		// Drag is kept higher while a forward input is held than while idling, and ForceDrag can
		// only raise it.
		if (Mathf.Abs(forceForward) < 0.4f){
			HelicopterRigid.drag = Mathf.Max(ForceDrag, 1.2f);
		}
		else{
			HelicopterRigid.drag = Mathf.Max(ForceDrag, 2.0f);
		}
		
		
		// Forward motion blends in extra turn: with turnTiltForcePercent 2, hMove.x 1 and hMove.y
		// 0.5 give Lerp(1, 1.5, 0.5) = 1.25. Backward motion uses plain hMove.x.
		float turnGoal = TURN_ACC * Mathf.Lerp(hMove.x, hMove.x*(turnTiltForcePercent - Mathf.Abs(hMove.y)), Mathf.Max (0, hMove.y));
		hTurn = Mathf.Lerp(hTurn, turnGoal, Time.fixedDeltaTime * TURN_ACC);
		// Torque is only added while yaw rate is below TURN_MAXSPEED times the turn input, so with
		// no turn input no turning torque is applied. It also drops to 45% at full forward speed.
		if (Mathf.Abs(SpeedTurn) < TURN_MAXSPEED * Mathf.Abs (forceRight + tempestRight)) {
			HelicopterRigid.AddRelativeTorque(0, hTurn * HelicopterRigid.mass * Mathf.Clamp (1.0f - SpeedForward01, 0.45f, 1.0f), 0);
		} 

		// Climbing lowers the forward limit more than descending: at full input it is 30-5 = 25
		// climbing and 30+3 = 33 descending.
		float correctValue;
		if (forceAltitude > 0){
			correctValue = forceAltitude*5;
		}
		else{
			correctValue = forceAltitude*3;
		}

		//speedLimit
		if (SpeedForward > -BACKWARD_MAXSPEED * Mathf.Abs(forceForward) && SpeedForward < (FORWARD_MAXSPEED - correctValue) * Mathf.Abs(forceForward)){
			// Flattened but not normalized, so the push shrinks slightly as the nose pitches.
			Vector3 flatForward = HelicopterTransform.forward;
			flatForward.y = 0;
			// Pushes only while forward speed is inside the input-scaled window, e.g. between -9
			// and 30 at full input after ChangeAllMaxspeed.
			HelicopterRigid.AddForce(flatForward * hMove.y * FORWARD_ACC, ForceMode.Acceleration);
		}
	}
	
	void StrafeProcess(){
		SpeedStrafe = Vector3.Dot(HelicopterRigid.velocity, HelicopterTransform.right);
		
		// A hard cutoff: the strafe push stops completely once sideways speed reaches
		// STRAFE_MAXSPEED, 9 for a top speed of 30.
		if (Mathf.Abs(SpeedStrafe) < STRAFE_MAXSPEED){
			Vector3 flatRight = HelicopterTransform.right;
			flatRight.y = 0;
			HelicopterRigid.AddForce(flatRight * hStrafe * STRAFE_ACC, ForceMode.Acceleration);
		}
	}
	
	void LiftProcess(){
		SpeedAltitude = Vector3.Dot(HelicopterRigid.velocity, Vector3.up);
		// Because Mathf.Sign(0) is 1, forward speed adds up to 13 of extra lift even with no
		// altitude input, and subtracts it only while descending.
		HelicopterRigid.AddRelativeForce(Vector3.up * (ALTITUDE_ACC * hAltitude + SpeedEngine + SpeedForward01*13*Mathf.Sign(hAltitude)), ForceMode.Acceleration);
		
		//ホバリング補正
		if (!Mathf.Approximately(forceForward, 0) || !Mathf.Approximately(forceRight, 0)){
			// While moving or turning, a spring of strength 3 pulls toward goalHeight, e.g. 2 m
			// below the target adds 6 of upward acceleration.
			HelicopterRigid.AddRelativeForce(Vector3.up*(goalHeight-HelicopterTransform.position.y)*3.0f, ForceMode.Acceleration);	
		}
	}
	
	void TiltProcess(){
		float sideTiltGoal = hStrafe * STRAFE_TILT_ACC + hMove.x * TURN_TILT_ACC;
		sideTiltGoal = Mathf.Clamp(sideTiltGoal, -TURN_TILT_ACC, TURN_TILT_ACC);
		// The Lerp factor is the step length, so with a 0.02 s step each call closes 2% of the
		// gap, giving a slow lean.
		hTilt.x = Mathf.Lerp(hTilt.x, sideTiltGoal, Time.fixedDeltaTime);
		hTilt.y = Mathf.Lerp(hTilt.y, hMove.y * FORWARD_TILT_ACC, Time.fixedDeltaTime);
		// Rotation is set directly while the Rigidbody has X and Z rotation frozen, so physics and
		// this tilt do not fight; yaw is left to the torque in MoveProcess.
		HelicopterTransform.localRotation = Quaternion.Euler(hTilt.y + addTurbY, HelicopterTransform.localEulerAngles.y , -hTilt.x + addTurbX);	
	}
	
	/// <summary>
	/// On the ground LiftProcess does not run, and this adds one more gravity of downward
	/// acceleration along the local down axis.
	/// </summary>
	void GroundingProcess(){
		//離陸前に着陸バグ防止
		HelicopterRigid.AddRelativeForce(-Vector3.up*baseGravity, ForceMode.Acceleration);
	}
	
	/// <summary>
	/// Eases each smoothed axis toward its raw input at the _INERTIE_ACC rate and decays it at the
	/// _INERTIE_ATT rate. It also drives engine start and takeoff from the altitude input.
	/// </summary>
	void ManageInput(){
		#region Altitudeの制御
	 	//エンジンが止まっていたら再始動させる
		if (forceAltitude > 0.2f) {
			// Takeoff needs READY, reached after spooling on the ground; from OFF a first press
			// only starts the engine.
			if (EngineStatus == Engine_READY) {
				statusGround(false);
			}
			else if (EngineStatus == Engine_OFF) {
				EngineStatus = Engine_START;
				SoundStartStopCrash.clip = audioStart;
				SoundStartStopCrash.Play();
			}
			else if (EngineStatus == Engine_IDLEGROUND) {
				EngineStatus = Engine_READY;
			}
		}

		if (!IsOnGround) {
			if (Mathf.Abs(SpeedAltitude) > 4 || !Mathf.Approximately(forceAltitude, 0)) {
				// The target sits at most 1 m above or below the current height, following
				// hAltitude.
				goalHeight = HelicopterTransform.position.y + 1 * hAltitude;
			}
		}
		#endregion ALtitudeの制御	
		
		if (!Mathf.Approximately(forceForward, 0) && !IsOnGround){
			if (hMove.y > -Mathf.Abs(forceForward) && hMove.y < Mathf.Abs(forceForward)){
				// Grows while below the input's size; e.g. at rate 1 and full input it reaches 1
				// in about 1 s, then hovers within one step of that size.
				hMove.y += Time.fixedDeltaTime * forceForward * FORWARD_INERTIE_ACC;
			}
			else {
				hMove.y += -Time.fixedDeltaTime * FORWARD_INERTIE_ATT * Mathf.Sign(hMove.y);
			}
		}
		else{
			// On the ground or with no input it decays at 2/s; since Mathf.Sign(0) is 1, a zero
			// value steps negative and then hovers around zero.
			hMove.y += -Time.fixedDeltaTime * FORWARD_INERTIE_ATT * Mathf.Sign(hMove.y);
		}

		// tempestRight is added to the player's turn input, so it can turn the helicopter without
		// player input.
		if (!Mathf.Approximately(forceRight + tempestRight, 0) && !IsOnGround){
			if (hMove.x > -Mathf.Abs(forceRight + tempestRight) && hMove.x < Mathf.Abs(forceRight + tempestRight)){
				hMove.x += Time.fixedDeltaTime * (forceRight + tempestRight) * TURN_INERTIE_ACC;
			}
			else {
				hMove.x += -Time.fixedDeltaTime * TURN_INERTIE_ATT * Mathf.Sign(hMove.x);
			}
		}
		else{
			hMove.x += -Time.fixedDeltaTime * TURN_INERTIE_ATT * Mathf.Sign(hMove.x);
		}
		
		if (!Mathf.Approximately(forceStrafe, 0) && !IsOnGround){
			if (hStrafe > -Mathf.Abs(forceStrafe) && hStrafe < Mathf.Abs(forceStrafe)){
				hStrafe += Time.fixedDeltaTime * forceStrafe * STRAFE_INERTIE_ACC;
			}
			else {
				hStrafe += -Time.fixedDeltaTime * STRAFE_INERTIE_ATT * Mathf.Sign(hStrafe);
			}
		}
		else{
			hStrafe += -Time.fixedDeltaTime * STRAFE_INERTIE_ATT * Mathf.Sign(hStrafe);
		}
		
		if (!Mathf.Approximately(forceAltitude,0)){
			if (hAltitude > -Mathf.Abs(forceAltitude) && hAltitude < Mathf.Abs(forceAltitude)){
				// Reversing climb direction uses double the rate; e.g. at 0.5 with input -1 it
				// drops 4/s instead of 2/s.
				if (Mathf.Sign(hAltitude) != Mathf.Sign(forceAltitude)){
					hAltitude += Time.fixedDeltaTime * forceAltitude * ALTITUDE_INERTIE_ACC*2.0f;
				}
				else {
					hAltitude += Time.fixedDeltaTime * forceAltitude * ALTITUDE_INERTIE_ACC;
				}
			}
			else {
				hAltitude += -Time.fixedDeltaTime * ALTITUDE_INERTIE_ATT * Mathf.Sign(hAltitude);
			}
		}
		else{
			hAltitude += -Time.fixedDeltaTime * ALTITUDE_INERTIE_ATT * Mathf.Sign(hAltitude);
		}
		

		// Every smoothed axis ends in [-1,1] regardless of the rates above.
		hMove.x = Mathf.Clamp(hMove.x, -1, 1);
		hMove.y = Mathf.Clamp(hMove.y, -1, 1);
		
		hStrafe = Mathf.Clamp(hStrafe, -1, 1);
		
		hAltitude = Mathf.Clamp(hAltitude, -1, 1);
	}
	
	/// <summary>
	/// Keeps checking a resting contact so a helicopter already touching flat ground can still
	/// settle into landing once slow enough.
	/// </summary>
	void OnCollisionStay(Collision other) {
		if (other.contacts.Length > 0) {
			Collider contactCollider0 = other.contacts[0].thisCollider;
			Collider contactCollider1 = other.contacts[0].otherCollider;
			
			// Swaps the pair so contactCollider0 is the helicopter part whenever the first
			// collider carries none of the Landing, Body or Pale tags and the other one is tagged.
			if (!contactCollider0.CompareTag("Landing") && !contactCollider0.CompareTag("Body") && !contactCollider0.CompareTag("Pale") && !contactCollider1.CompareTag("Untagged")){
				contactCollider0 = other.contacts[0].otherCollider;
				contactCollider1 = other.contacts[0].thisCollider;
			}

			if (other.gameObject.layer == 9 && contactCollider0.CompareTag("Landing")) {	//Flatland 
				bool checkLandaltitude = true;
			
				if (contactCollider1.CompareTag("Terrain")){
					// A terrain contact counts as landing only within 3 m of the sampled terrain
					// height below the contact point.
					float _groundHeight = terrain.SampleHeight(other.contacts[0].point);
					if (HelicopterTransform.position.y > _groundHeight + 3.0f){
						checkLandaltitude = false;
					}
				}
				
				// Landing also needs speed below LAND_MAXSPEED and no climb input above 0.2.
				if (!IsOnGround && SpeedTotal < LAND_MAXSPEED && forceAltitude < 0.2f && checkLandaltitude) {
					statusGround(true);
				}
			} else if (((other.gameObject.layer == 9 || other.gameObject.layer == 11) && contactCollider0.CompareTag("Pale")) || contactCollider0.CompareTag("Body")) {
				// By operator precedence a Body contact qualifies on any layer, while a Pale
				// contact needs layer 9 or 11.
				paleContactPos = new Vector3(other.contacts[0].point.x,  Pale1ColForSparks.position.y ,other.contacts[0].point.z);
			}		
		}
	}
	void OnTriggerEnter(Collider check) {
		if (IsCrashing) {
			return;
		}
		
		
		// CrashWater must be set before setCrash, which branches on it.
		if (check.gameObject.layer == 4) { //Water
			CrashWater = true;
			setCrash();
		}
		else if (check.gameObject.layer == 13) { //World
			setCrash();
		}
	}

	//Landing or Crash
	void OnCollisionEnter(Collision other) {
		// Counted before the crash check so it stays paired with the decrement in OnCollisionExit.
		NbCollision ++;
		
		if (IsCrashing) {
			return;
		}
		
		if (other.contacts.Length > 0) {
			Collider contactCollider0 = other.contacts[0].thisCollider;
			Collider contactCollider1 = other.contacts[0].otherCollider;
			
			if (!contactCollider0.CompareTag("Landing") && !contactCollider0.CompareTag("Body") && !contactCollider0.CompareTag("Pale") && !contactCollider1.CompareTag("Untagged")){
				contactCollider0 = other.contacts[0].otherCollider;
				contactCollider1 = other.contacts[0].thisCollider;
			}
			
			if (other.gameObject.layer == 9 || other.gameObject.layer == 11) {		//Flatland  or Detail
				// SpeedTotal is 0 on the ground, so there only vertical speed above
				// CRASH_LAND_MAXSPEED (17) can trigger a crash.
				if (SpeedTotal > CRASH_MAXSPEED || Mathf.Abs(SpeedAltitude) > CRASH_LAND_MAXSPEED) {
					if (CanCrash){
						setCrash();
						return;
					}
				} 
				if (contactCollider0.CompareTag("Landing") && other.gameObject.layer == 9) { //Flatland  
					bool checkLandaltitude = true;
				
					if (contactCollider1.CompareTag("Terrain")){
						float _groundHeight = terrain.SampleHeight(other.contacts[0].point);
						if (HelicopterTransform.position.y > _groundHeight + 3.0f){
							checkLandaltitude = false;
						}
					}
					
					if (!IsOnGround && SpeedTotal < LAND_MAXSPEED && forceAltitude < 0.2f && checkLandaltitude) {
						statusGround(true);
					}
				}
				else if (contactCollider0.CompareTag("Pale") || contactCollider0.CompareTag("Body")){
					// Sparks appear for any state above OFF, including STOP and IDLEGROUND, while
					// the rotor still turns.
					if (EngineStatus > Engine_OFF){
						IsPaleContact = true;
						paleContactPos = new Vector3(other.contacts[0].point.x,  Pale1ColForSparks.position.y ,other.contacts[0].point.z);
						SparksEffects.ActiveSparks();
					}
				}
			}
		}
	}

	void OnCollisionExit() {
		if (NbCollision>0){
			NbCollision --;
		}
		// Sparks turn off only when every counted contact has ended, and the counter never goes
		// below zero.
		if (IsPaleContact && NbCollision == 0) {
			IsPaleContact = false;
			SparksEffects.DesactiveSparks();
		}
	}

	/// <summary>
	/// Sets IsCrashing first, which makes FixedUpdate and the trigger and collision handlers ignore
	/// later events.
	/// </summary>
	void setCrash() {
		IsCrashing = true;
		SetProp(false);
		EngineStatus = Engine_OFF;
		HelicopterRigid.constraints = RigidbodyConstraints.None;
		// Adds a random spin of 300 per unit of mass around the local X and Z axes, which are free
		// now that the constraints are cleared.
		HelicopterRigid.AddRelativeTorque(Utils.nbRandomSens() * 300 * HelicopterRigid.mass, 0, Utils.nbRandomSens() * 300 * HelicopterRigid.mass, ForceMode.Impulse);
		SoundPale.Stop();
		
		ExplodeMesh();
		
		if (CrashWater) {
			Instantiate(SplashEffect, CenterMass.position, Quaternion.identity);
			// High drag makes the wreck sink slowly instead of bouncing.
			HelicopterRigid.drag=7;
			HelicopterRigid.angularDrag=2;

			myWrite.hasFailedExplication = true;
			myWrite.failedExplication = "不要掉入水中!";
			manageMission.LostMission();
		}
		else {

			HelicopterRigid.angularDrag=1f;
			HelicopterRigid.AddForce(Vector3.up * 5 * HelicopterRigid.mass, ForceMode.Impulse);
			// Kept in fireEffect so FixedUpdate can move it with the wreck and RepairRespawnHeli
			// can destroy it.
			fireEffect = Instantiate(FireEffect, CenterMass.position, Quaternion.identity);
			SoundStartStopCrash.clip = audioCrash;
			SoundStartStopCrash.Play();
			
			manageMission.LostMission();
		}
	}
	
	/// <summary>
	/// Puts the helicopter straight into flight at full engine speed.
	/// </summary>
	public void StartAir() {
		// Set to true first so statusGround(false) is not skipped by its same-value guard.
		IsOnGround = true;
		EngineStatus = Engine_READY;
		// Status stays READY, because FixedUpdate promotes to MAX only while SpeedEngine is below
		// baseGravity.
		SpeedEngine = baseGravity;
		SoundPale.Play();
		statusGround(false);
		goalHeight = HelicopterTransform.position.y;
	}
	
	public void StopSounds() {
		SoundPale.Stop();
	}
	/// <summary>
	/// Does nothing if the state is unchanged, so the setup below runs once per transition.
	/// </summary>
	void statusGround(bool onGround) {
		if (IsOnGround == onGround) {
			return;
		}
		IsOnGround = onGround;
		
		
		SetProp(!IsOnGround);	
		
		if (onGround) {
			// On the ground rotations are unfrozen, so the body can settle on uneven ground.
			HelicopterRigid.constraints = RigidbodyConstraints.None;
			HelicopterRigid.angularDrag = 2f;
			// A requested stop takes priority; otherwise a running engine drops to ground idle.
			if (ForceStopEngine) {
				ForceStopEngine = false;
				SoundStartStopCrash.clip = audioStop;
				SoundStartStopCrash.Play();
				EngineStatus = Engine_STOP;
				SoundPale.Stop();
			}
			else if (EngineStatus > 0) {
				EngineStatus = Engine_IDLEGROUND;
				// Volume follows impact speed, floored at 0.6: 5 gives 0.6, 12 gives 0.71.
				SoundGroundHit.volume = Mathf.Clamp(Mathf.Abs(SpeedAltitude) / CRASH_LAND_MAXSPEED, 0.6f, 1);
				SoundGroundHit.Play();
			}
		}
		else {
			// In the air X and Z rotation are frozen, because TiltProcess drives pitch and roll
			// itself.
			HelicopterRigid.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			addTurbX=0;
			addTurbY=0;
			countTurb1=0;
			countTurb2=0;
			countTurb3=0;
			// Seeds the smoothed tilt from the current pose, so TiltProcess starts from where the
			// body rests and does not snap it level.
			hTilt.y = Utils.Angle180(HelicopterTransform.localEulerAngles.x);
			hTilt.x = -Utils.Angle180(HelicopterTransform.localEulerAngles.z);
			HelicopterRigid.angularDrag = initAngularDrag;
		}
	}
	
	void RaycastProcess(){
		RaycastHit _hit;
		// Starts 1 m above the pivot, so the distance includes that offset, up to 300.
		if(Physics.Raycast(HelicopterTransform.position + Vector3.up, -Vector3.up, out _hit, 300, layerMaskGun)) {
			GroundDistance = _hit.distance;
			if (_hit.transform.gameObject.layer == 4) {
				
			}
		}
		else{
			GroundDistance = 300;
		}
		
		// The grounded flag wins over the ray result.
		if (IsOnGround) GroundDistance = 0;
	}
	
	
	
	/// <summary>
	/// The SetForce methods only store raw inputs, and ManageInput reads them on the next
	/// FixedUpdate.
	/// </summary>
	public void SetForceAltitude(float force){
		forceAltitude = force;
	}
	
	public void SetForceForward(float force){
		forceForward = force;
	}
	
	public void SetForceRight(float force){
		forceRight = force;
	}
	
	public void SetForceStrafe(float force){
		forceStrafe = force;
	}
	/// <summary>
	/// Also clears the collision counter, so a later OnCollisionExit cannot make it negative.
	/// </summary>
	public void SetForceReset(){
		forceStrafe = forceAltitude = forceForward = forceRight = tempestRight = 0; 
		NbCollision = 0;
	}

	/// <summary>
	/// Clones are destroyed before InitHeli clears the list that tracks them.
	/// </summary>
	public void RepairRespawnHeli(){
		//clone objectの削除
		foreach (GameObject each in DetachDetailObjectClone){
			Destroy(each);
		}

		//FireEffectの削除
		if (fireEffect){
			Destroy(fireEffect);
		}

		foreach (GameObject each in DetachDetailObject){
			each.SetActive(true);
		}

		InitHeli();
	}

	/// <summary>
	/// Each listed part is replaced by a free clone that is thrown up and sideways, and the
	/// original is hidden until RepairRespawnHeli shows it again.
	/// </summary>
	void ExplodeMesh(){
		//Detail deleted
		foreach (GameObject detail in DetachDetailObject){
			GameObject newDetailObject = Instantiate(detail, detail.transform.position, detail.transform.rotation);
			DetachDetailObjectClone.Add(newDetailObject);
			detail.SetActive(false);

			// Adds a Rigidbody only when the clone has none, so the mass and forces below always
			// have one to act on.
			if (newDetailObject.GetComponent<Rigidbody>() == null){
				newDetailObject.AddComponent<Rigidbody>();
			}

			newDetailObject.AddComponent<BoxCollider>();
			// Unparented so it no longer moves with the helicopter.
			newDetailObject.transform.parent = null;
			newDetailObject.GetComponent<Rigidbody>().mass = 10;
			newDetailObject.GetComponent<Rigidbody>().drag = 1;
			// The upward throw of 80 plus a random amount keeps pieces rising, while the relative
			// impulse adds a random sideways spread and a forward bias of 20.
			newDetailObject.GetComponent<Rigidbody>().AddForce(0, 80f + Utils.nbRandom(10), 0, ForceMode.Impulse);

			newDetailObject.GetComponent<Rigidbody>().AddRelativeForce(Utils.nbRandom(50) * Utils.nbRandomSens(), 0, 20f + (Utils.nbRandomSens() * Utils.nbRandom(50)), ForceMode.Impulse);
			newDetailObject.GetComponent<Rigidbody>().AddTorque(30 * Utils.nbRandomSens(), 30 * Utils.nbRandomSens(), 30 * Utils.nbRandomSens(), ForceMode.Impulse);
		}
	}

	//Prop Detail Change
	void SetProp(bool fast){
		// Shows the slow or fast rotor model; the second pair is optional.
		PropSlow.SetActive(!fast);
		PropFast.SetActive(fast);
		
		if (PropSlow2) PropSlow2.SetActive(!fast);
		if (PropFast2) PropFast2.SetActive(fast);
		
		// CoefPale4 is 1 with fast props and CoefPaleTurnSlow with slow props.
		if (fast){
			MainRotorController.CoefPale4 = 1;
			if (MainRotorController2){
				MainRotorController2.CoefPale4 = 1;
			}
		}
		else{
			MainRotorController.CoefPale4 = CoefPaleTurnSlow;
			if (MainRotorController2){
				MainRotorController2.CoefPale4 = CoefPaleTurnSlow;
			}
		}
	}

	/// <summary>
	/// Derives every limit and acceleration from FORWARD_MAXSPEED and overwrites the inspector
	/// values. At 30: land and crash 18, strafe 9, backward 9, forward acc 60, turn acc 15.67,
	/// strafe acc 18 and altitude acc 15.33.
	/// </summary>
	public void ChangeAllMaxspeed(){
		CRASH_LAND_MAXSPEED = 17;
		LAND_MAXSPEED = Mathf.Max(FORWARD_MAXSPEED * 0.6f, 15);
		
		CRASH_MAXSPEED = Mathf.Max(FORWARD_MAXSPEED * 0.6f, 15);
		STRAFE_MAXSPEED = Mathf.Max(FORWARD_MAXSPEED*0.3f, 6);
		BACKWARD_MAXSPEED = FORWARD_MAXSPEED*0.3f;

		FORWARD_ACC = FORWARD_MAXSPEED * 90f/45f;
		TURN_ACC = Mathf.Max(15, FORWARD_MAXSPEED*23.5f/45f);
		STRAFE_ACC = FORWARD_MAXSPEED*27f/45f;
		ALTITUDE_ACC = FORWARD_MAXSPEED*23f/45f;
	}

	/// <summary>
	/// Lets reversing reach forward top speed until the next ChangeAllMaxspeed resets it to 30%.
	/// </summary>
	public void ChangeBackwardMaxspeed(){
		BACKWARD_MAXSPEED = FORWARD_MAXSPEED;
	}
}
