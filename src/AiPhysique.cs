/*
 * Simulates an arcade helicopter for the AI. Per-axis speeds accumulate from forces, are clamped,
 * decay toward zero, and are then written straight onto the Rigidbody velocity relative to the
 * heading. Yaw rotates the transform in UpdateMe, and a scripted U-turn takes over while
 * makeDemiTour is nonzero. The model named AIModele is tilted toward goal angles. AiMove calls
 * UpdateMe and FixedUpdateMe, while setForce, setGoalRotZ, setGoalRotY and fctMakeDemiTour feed
 * the inputs.
 */
using UnityEngine;

public class AiPhysique : MonoBehaviour {
	
	
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	
	/// <summary>
	/// Limits are in units per second, with rotation in degrees per second. Start rescales several
	/// of them once.
	/// </summary>
	public float ratioSpeed = 1f;
	public float MAXPSEED_ALTITUDE = 7.7f;
	public float MAXPSEED_ROTATION = 49f;
	public float MAXPSEED_TRANSLATION = 8.8f;
	public float MAXPSEED_STRAFE = 7.2f;
	public float ATTENUATION_TRANSLATION = 6.25f;
	public float ATTENUATION_ALTITUDE = 5.8f;
	public float ATTENUATION_ROTATION = 35f;
	public float ATTENUATION_ROTATION0 = 20f;
	public float ACCELERATION_TRANSLATION = 25f;
	public float ACCELERATION_ALTITUDE = 15f;
	public float ACCELERATION_ROTATION = 139f;
	
	// les rotation du heli
	public float MAX_ROTATION_Z= 14;
	public float MAX_ROTATION_Y= 13;
	public float MAX_ACCROTATION_HELIZ = 20;
	public float MAX_ACCROTATION_HELIY = 15;
	
	/// <summary>
	/// The force fields are accelerations for yaw, altitude, forward and strafe as set by setForce.
	/// The vitesse fields are the matching current speeds, which AiPointToPointMove reads.
	/// </summary>
	public float forceX;	
	public float forceY;

	public float forceZ;
	public float forceXZ;	
	public float vitesseX;
	public float vitesseY;
	public float vitesseZ;
	public float vitesseXZ;
	private Vector3 moveVel;
	private Transform modelHeli;
	
	private float delatTime;
	/// <summary>
	/// makeDemiTour holds the U-turn direction and is nonzero while turning. demiTourCount is the
	/// progress angle, and lastposition is the yaw already applied.
	/// </summary>
	private int makeDemiTour =0;
	private float rotHeliZ = 0;
	private float rotHeliY = 0;
	private float goalRotHeliZ =0;
	private float goalRotHeliY =0;
	private float demiTourCount = 0;
	private int demiTourOnce =0;
	
	private float lastposition = 0;



	void Start(){
		this.thisRigidbody = GetComponent <Rigidbody>();
		this.thisTransform = transform;
		this.modelHeli = GameObject.Find ("AIModele").transform;

		// These scalings apply on top of the inspector values. Translation gets an extra 2% before
		// ratioSpeed, so 8.8 becomes 8.976, and the accelerations are cut by 10 to 30%.
		this.MAXPSEED_TRANSLATION *= 1.02f;
		this.MAXPSEED_ALTITUDE *=this.ratioSpeed;
		this.MAXPSEED_ROTATION *=this.ratioSpeed;
		this.MAXPSEED_TRANSLATION *=this.ratioSpeed;
		this.MAXPSEED_STRAFE *=this.ratioSpeed;
		
		this.ACCELERATION_ALTITUDE *=0.7f;
		this.ACCELERATION_ROTATION *=0.9f;
		this.ACCELERATION_TRANSLATION *=0.9f;
		
	}

	public void FixedUpdateMe(){

		this.delatTime = Time.fixedDeltaTime;

		this.moveVel.x = 0;
		this.moveVel.y = 0;
		this.moveVel.z = 0;

		this.vitesseY += this.forceY * this.delatTime;
		if (this.vitesseY > this.MAXPSEED_ALTITUDE ) this.vitesseY =  this.MAXPSEED_ALTITUDE;
		if (this.vitesseY < -this.MAXPSEED_ALTITUDE ) this.vitesseY =  -this.MAXPSEED_ALTITUDE;
		// Each step integrates the force, clamps it to the maximum, then subtracts the attenuation
		// toward zero. With forceY at 0, vitesseY at 7.7 and attenuation 5.8 per second, the speed
		// stops after about 1.3 seconds.
		if (this.vitesseY != 0) this.vitesseY = this.attenuation( this.vitesseY ,this.ATTENUATION_ALTITUDE * this.delatTime );
		this.moveVel.y = this.vitesseY;

		this.vitesseZ += this.forceZ * this.delatTime;
		if (this.vitesseZ > this.MAXPSEED_TRANSLATION ) this.vitesseZ =  this.MAXPSEED_TRANSLATION;
		if (this.vitesseZ < -this.MAXPSEED_TRANSLATION ) this.vitesseZ =  -this.MAXPSEED_TRANSLATION;
		if (this.vitesseZ != 0) this.vitesseZ = this.attenuation( this.vitesseZ ,this.ATTENUATION_TRANSLATION * this.delatTime );

		// Forward speed projected on the heading.
		this.moveVel.x = this.vitesseZ * Mathf.Sin ( this.thisTransform.eulerAngles.y * Mathf.Deg2Rad );
		this.moveVel.z = this.vitesseZ * Mathf.Cos ( this.thisTransform.eulerAngles.y * Mathf.Deg2Rad );

		this.vitesseXZ += this.forceXZ * this.delatTime;
		if (this.vitesseXZ > this.MAXPSEED_STRAFE ) this.vitesseXZ =  this.MAXPSEED_STRAFE;
		if (this.vitesseXZ < -this.MAXPSEED_STRAFE ) this.vitesseXZ =  -this.MAXPSEED_STRAFE;
		if (this.vitesseXZ != 0) this.vitesseXZ = this.attenuation( this.vitesseXZ ,this.ATTENUATION_TRANSLATION * this.delatTime );

		// Strafe speed runs along the heading's right axis: at yaw 0 it moves along +x, and at yaw
		// 90 along -z.
		this.moveVel.x += this.vitesseXZ * Mathf.Cos ( this.thisTransform.eulerAngles.y * Mathf.Deg2Rad  );
		this.moveVel.z += -this.vitesseXZ * Mathf.Sin ( this.thisTransform.eulerAngles.y * Mathf.Deg2Rad  );
		
		// Velocity is overwritten every step, so velocity from other forces does not carry over
		// between steps.
		if (!this.thisRigidbody.isKinematic)
		{
			this.thisRigidbody.velocity = this.moveVel;
		}	
	}
	
	public void UpdateMe(){
		
		// Normal yaw uses the same integrate, clamp and decay as FixedUpdateMe, but with frame
		// time.
		if (this.makeDemiTour == 0) {
			this.vitesseX += this.forceX * Time.deltaTime;
			if (this.vitesseX > this.MAXPSEED_ROTATION) {
				this.vitesseX = this.MAXPSEED_ROTATION;
			}
			if (this.vitesseX < -this.MAXPSEED_ROTATION) {
				this.vitesseX = -this.MAXPSEED_ROTATION;
			}
			
			if (this.vitesseX != 0){
				this.vitesseX = this.attenuation( this.vitesseX ,this.ATTENUATION_ROTATION * Time.deltaTime );
			}
			
			this.thisTransform.Rotate(new Vector3 (0, (Time.deltaTime * this.vitesseX), 0));
		} else {
			if(this.demiTourOnce == 0){
				this.demiTourOnce = 1;
				this.lastposition = 0;
			}
			// Progress grows 114 degrees per second, and the yaw follows 90·(cos(p−π)+1)·dir, an
			// eased curve. At p = 90 the yaw is 90; at the cut-off p = 165 it is about 177,
			// reached after about 1.45 seconds.
			this.demiTourCount += 114f * Time.deltaTime;
			
			float mytmp = 90 * ( Mathf.Cos(((this.demiTourCount * Mathf.Deg2Rad) - Mathf.PI)) + 1) * this.makeDemiTour; 
			
			// At the end, vitesseX is set to 30 in the turn direction so the yaw keeps turning and
			// then decays normally. Once past 100, the tilt goal is levelled.
			if (this.demiTourCount >= 165f){
				this.forceX = 0;
				this.vitesseX = 30 * this.makeDemiTour;
				this.makeDemiTour = 0;
			}else if (this.demiTourCount > 100f){
				this.goalRotHeliY = 0;
			}
			// Only the difference from the last applied value is rotated, so the total yaw added
			// equals mytmp.
			this.thisTransform.Rotate(new Vector3 (0, mytmp - this.lastposition, 0));
			this.lastposition = mytmp;
		}

		
		// The model's x angle comes from the Z tilt, which is fed by forward input, and its z
		// angle from the negated Y tilt, which is fed by turning.
		Vector3 tmpRotCorp = this.modelHeli.eulerAngles;
		tmpRotCorp.x = this.rotateHeliZ (Time.deltaTime);
		tmpRotCorp.z = -this.rotateHeliY (Time.deltaTime);
		this.modelHeli.eulerAngles = tmpRotCorp;
	}
	
	private float rotateHeliZ(float delatTime){
		
		float distRot = Mathf.Abs (this.goalRotHeliZ - this.rotHeliZ);
		float maxIncDec = this.MAX_ACCROTATION_HELIZ * delatTime;
		
		// Each step closes 1.5 times the gap per second, capped by MAX_ACCROTATION_HELIZ. For
		// example, a gap of 10 at dt 0.02 gives 0.3, which is under the cap of 0.4.
		float tmpAttenuation = distRot  * delatTime*60f/40f;
		
		if (tmpAttenuation > maxIncDec) {
			tmpAttenuation = maxIncDec ;
		}
		
		// Tilt moves only while it is inside ±MAX_ROTATION_Z in that direction.
		if (this.rotHeliZ < this.goalRotHeliZ && this.rotHeliZ < this.MAX_ROTATION_Z) {
			this.rotHeliZ += tmpAttenuation; 
		} else if (this.rotHeliZ > this.goalRotHeliZ && this.rotHeliZ > - this.MAX_ROTATION_Z) {
			this.rotHeliZ -= tmpAttenuation; 
		}
		
		return this.rotHeliZ;
	}
	
	private float rotateHeliY(float delatTime){
		
		float distRot = Mathf.Abs (this.goalRotHeliY - this.rotHeliY);
		float maxIncDec = this.MAX_ACCROTATION_HELIY * delatTime;
		
		float tmpAttenuation = distRot  * delatTime*60f/40f;
		
		if (tmpAttenuation > maxIncDec) {
			tmpAttenuation = maxIncDec ;
		}
		
		if (this.rotHeliY < this.goalRotHeliY && this.rotHeliY < this.MAX_ROTATION_Y) {
			this.rotHeliY += tmpAttenuation; 
		} else if (this.rotHeliY > this.goalRotHeliY && this.rotHeliY > - this.MAX_ROTATION_Y) {
			this.rotHeliY -= tmpAttenuation; 
		}
		
		return this.rotHeliY;
	}
	
	/// <summary>
	/// Moves a speed toward zero by the given amount without crossing it. For example, 0.1 with 0.3
	/// returns 0, -2 with 0.5 returns -1.5, and 0 returns 0.
	/// </summary>
	private float attenuation(float vitesse, float attenuation){
		if (vitesse > 0) {
			float tmpVitesse = vitesse - attenuation;
			if (tmpVitesse <= 0) 
				return 0;
			else
				return tmpVitesse;
		} else {
			float tmpVitesse = vitesse + attenuation;
			if (tmpVitesse >= 0) 
				return 0;
			else
				return tmpVitesse;
		}
	}


	/// <summary>
	/// Codes outside 1 to 4 are ignored.
	/// </summary>
	public void setForce (int xyz, float force) {
		if (xyz == 2) this.forceY = force * this.ACCELERATION_ALTITUDE;
		if (xyz == 1) this.forceX = force * this.ACCELERATION_ROTATION;
		if (xyz == 3) this.forceZ = force * this.ACCELERATION_TRANSLATION;
		if (xyz == 4) this.forceXZ = force * this.ACCELERATION_TRANSLATION;
	}
	
	/// <summary>
	/// Input 0.7 from AiMove gives 17.5, which is clamped to 14 with the default MAX_ROTATION_Z.
	/// </summary>
	public void setGoalRotZ(float tmproll){
		this.goalRotHeliZ = tmproll * 25;
		
		if (this.goalRotHeliZ > this.MAX_ROTATION_Z) {
			this.goalRotHeliZ = this.MAX_ROTATION_Z;
		} else if (this.goalRotHeliZ < -this.MAX_ROTATION_Z) {
			this.goalRotHeliZ = -this.MAX_ROTATION_Z;
		}
	}
	
	public void setGoalRotY(float pitch){
		// During a U-turn the input is ignored, but the clamp still cuts fctMakeDemiTour's 30·dir
		// goal to ±MAX_ROTATION_Y.
		if (this.makeDemiTour == 0) {
			this.goalRotHeliY = pitch * (19);
		}
		
		if (this.goalRotHeliY > this.MAX_ROTATION_Y) {
			this.goalRotHeliY = this.MAX_ROTATION_Y;
		} else if (this.goalRotHeliY < -this.MAX_ROTATION_Y) {
			this.goalRotHeliY = -this.MAX_ROTATION_Y;
		}
	}


	/// <summary>
	/// Ignored while a turn runs. Because i multiplies the turn curve, 1 and -1 turn opposite ways.
	/// </summary>
	public void fctMakeDemiTour(int i){
		if (this.makeDemiTour == 0) {
			this.makeDemiTour = i;
			this.goalRotHeliY = 30 * this.makeDemiTour;
			this.demiTourCount = 0;
			this.demiTourOnce = 0;
		}
	}
	
}
