/*
 * Steers the AI helicopter toward a goal on each call. Param2Point supplies the yaw angle, height
 * gap and horizontal distance to the goal. For each axis, the code compares that gap with the
 * distance needed to coast to a stop under AiPhysique's attenuation. It pushes through AiMove
 * while the gap is larger and drops the force once within it. The call returns Param2Point's
 * maxDistance.
 */
using UnityEngine;

public class AiPointToPointMove  : MonoBehaviour {
	
	/// <summary>
	/// Gaps smaller than 2 units or 2 degrees get no new push.
	/// </summary>
	const float minDistance = 2f ;
	const float minAngle = 2f ;
	
	private AiMove aiMove;
	private AiPhysique physiqueAi;
	 
	private Transform aiHeli ;
	
	private Param2Point myParam2Point ;
	
	private float distanceRotationForDcc;
	private float distanceTransForDcc;
	private float distanceAltitudeForDcc;
	
	private float tmpSign;
	void Start () {
		this.aiHeli = GameObject.Find ("AI").transform;
		this.aiMove = (AiMove) gameObject.GetComponent (typeof (AiMove));
		this.physiqueAi = (AiPhysique) gameObject.GetComponent (typeof (AiPhysique));

		this.myParam2Point = new Param2Point();
	}
	
	
	public float go(Vector3 vGoal){
		
		this.myParam2Point.calculParam (this.aiHeli.position, vGoal , aiHeli.eulerAngles.y );

		// Braking distance is v²/(2a). With a yaw speed of 49 and attenuation of 35, tmpV is 1.4
		// and the distance is 34.3 degrees. Squaring drops the sign.
		float tmpV =  this.physiqueAi.vitesseX / this.physiqueAi.ATTENUATION_ROTATION;
		this.distanceRotationForDcc = this.physiqueAi.ATTENUATION_ROTATION * tmpV * tmpV / 2;
		
		tmpV =  this.physiqueAi.vitesseZ / this.physiqueAi.ATTENUATION_TRANSLATION;
		this.distanceTransForDcc = this.physiqueAi.ATTENUATION_TRANSLATION * tmpV * tmpV / 2;
		
		tmpV =  this.physiqueAi.vitesseY / this.physiqueAi.ATTENUATION_ALTITUDE;
		this.distanceAltitudeForDcc = this.physiqueAi.ATTENUATION_ALTITUDE * tmpV * tmpV / 2;
		
		
		//***************** Rotation y
		if( Mathf.Abs(this.myParam2Point.angleXZ) > this.distanceRotationForDcc && Mathf.Abs(this.myParam2Point.angleXZ) >= minAngle ) {
			this.tmpSign = Mathf.Sign( this.myParam2Point.angleXZ);
			
			// Force is re-sent only when it is off or pointing the wrong way, so the command is
			// issued once per direction change.
			if (this.physiqueAi.forceX == 0 || Mathf.Sign(this.physiqueAi.forceX) != this.tmpSign){
				this.aiMove.Tourner(this.tmpSign);
			}
		}else if (Mathf.Abs(this.myParam2Point.angleXZ) <= this.distanceRotationForDcc && this.physiqueAi.forceX != 0) {
			this.aiMove.Tourner(0);
		}
		
		//***************** Altitude
		if( Mathf.Abs(this.myParam2Point.distanceY) > this.distanceAltitudeForDcc && Mathf.Abs(this.myParam2Point.distanceY) >= minDistance ) {
			this.tmpSign = Mathf.Sign( this.myParam2Point.distanceY);
			
			if (this.physiqueAi.forceY == 0 || Mathf.Sign(this.physiqueAi.forceY) != this.tmpSign){
				this.aiMove.Altitude(this.tmpSign);
			}
		}else if (Mathf.Abs(this.myParam2Point.distanceY) <= this.distanceAltitudeForDcc && this.physiqueAi.forceY != 0) {
			this.aiMove.Altitude(0);
		}
		
		//***************** Translation
		if (Mathf.Abs(this.myParam2Point.angleXZ) < 70) {
			if( this.myParam2Point.distanceXZ > this.distanceTransForDcc ) {
				if (this.physiqueAi.forceZ == 0){
					this.aiMove.Avancer(1f);
				}
			}else if (this.physiqueAi.forceZ != 0){
					this.aiMove.Avancer(0f);
			}
		}
		
		
		return this.myParam2Point.maxDistance();
		
	}
}
