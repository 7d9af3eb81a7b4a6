/*
 * Translates AI steering commands into AiPhysique forces and goal tilts scaled by coefForce, and
 * drives rotor speed and engine pitch from altitude input. Update and FixedUpdate forward to
 * AiPhysique's UpdateMe and FixedUpdateMe, so AiPhysique runs on this component's schedule. The
 * axis codes are 1 for yaw, 2 for altitude, 3 for forward and 4 for strafe.
 */
using UnityEngine;

public class AiMove : MonoBehaviour {
	
	private AiPhysique aiPhysique;
	private AudioSource thisAudio;

	private HeliRotateY rotatePale1;
	private HeliRotateX rotatePale2;
	
	
	
	private float rotYPadValue = 0;
	private float rotYAccValue = 0;
	private float coefForce = 0.7f;
	
	void Start () {
		this.thisAudio = this.GetComponent<AudioSource> ();
		this.aiPhysique = (AiPhysique) gameObject.GetComponent (typeof (AiPhysique));
		this.rotatePale1 = (HeliRotateY) GameObject.Find ("ai_pale1").GetComponent (typeof (HeliRotateY));
		this.rotatePale2 = (HeliRotateX) GameObject.Find ("ai_pale2").GetComponent (typeof (HeliRotateX));
	}
	

	void Update () {
		this.aiPhysique.UpdateMe();
	}
	
	void FixedUpdate () {
		this.aiPhysique.FixedUpdateMe();
	}
	
	public void Altitude (float force){
		this.aiPhysique.setForce (2, force * this.coefForce);


		// Engine pitch rises with force: 1 gives 1.5, 0 gives 1, and -1 gives 0.5.
		this.thisAudio.pitch = (force / 2f) + 1f;

		this.rotatePale1.setSpeed (force);
		this.rotatePale2.setSpeed (force);
	}
	
	public void Strafe (float force){ 
		this.aiPhysique.setForce (4, force * this.coefForce);
		
		// Strafe and turn share the body tilt goal. Strafe sets it only while the turn input is
		// below 0.4, and Tourner sets it unless strafe is below 0.4 or turn exceeds 0.6.
		if (Mathf.Abs (this.rotYPadValue) < 0.4f) {
			this.aiPhysique.setGoalRotY (force * this.coefForce);
		}
		this.rotYAccValue = force;
	}
	
	public void Avancer (float force){
		this.aiPhysique.setForce (3, force * this.coefForce);
		this.aiPhysique.setGoalRotZ (force * this.coefForce);
	}
	
	public void Tourner (float force){
		this.aiPhysique.setForce (1, force * this.coefForce);
		
		
		this.rotYPadValue = force;
		if (Mathf.Abs (this.rotYAccValue) < 0.4f || Mathf.Abs (this.rotYPadValue) > 0.6f) {
			this.aiPhysique.setGoalRotY (force * this.coefForce);
		}
	}
	
	public void Uturn (int sens){
		this.aiPhysique.fctMakeDemiTour (sens);
	}
	
	
	public void AllStop () {
		this.aiPhysique.setForce (1, 0f); 
		this.aiPhysique.setForce (2, 0f); 
		this.aiPhysique.setForce (3, 0f); 
		this.aiPhysique.setForce (4, 0f);
		this.aiPhysique.setGoalRotY (0f); 
		this.aiPhysique.setGoalRotZ (0f);
	}
	
}
