/*
 * Maps four input axes onto CopterPhysique force channels (1 turn, 2 altitude, 3 forward, 4
 * strafe), applying dead zones, minimum magnitudes, gains and a clamp to [-1, 1]. The handlers
 * share the last raw forces and rotY values, so a strong axis can cancel a weak one and decide
 * which axis sets the Y rotation goal; results depend on the order of calls within a frame.
 * Nonzero input in step 5 moves to step 1. While Atterissage is 1, every axis except altitude is
 * blocked, and altitude clears it on a strong climb.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMoveCopter : MonoBehaviour {


	private RotationModel rotatePale1, rotatePale2, rotateOmbre;
	private CopterPhysique copterPhysique;
	private float rotYPadValue;
	private float rotYAccValue;
	private CameraMove myCameraMove;

	private AudioSource thisAudio;
	void Start () {
		// These constants make the turn curve linear from about 0 at the dead zone c up to 1 at
		// full input: 1.111*0.1 - 0.111 and 1.149*0.13 - 0.149 are both near 0, and a - b is 1.
		if (Config.Tablette) {
			cTourne = 0.1f;
			aTourne = 1.111f;
			bTourne = 0.111f; 
		} else {
			cTourne = 0.13f;
			aTourne = 1.149f;
			bTourne = 0.149f; 
		}
		thisAudio = GetComponent<AudioSource>();
		copterPhysique = (CopterPhysique)gameObject.GetComponent(typeof(CopterPhysique));
		rotatePale1 = (RotationModel)GameObject.Find ("modele_pale1").GetComponent (typeof (RotationModel));
		rotatePale2 = (RotationModel)GameObject.Find ("modele_pale2").GetComponent (typeof (RotationModel));
		rotateOmbre = (RotationModel)GameObject.Find ("OmbrePlane").GetComponent (typeof (RotationModel));
		myCameraMove = (CameraMove)GameObject.Find ("Main Camera").GetComponent(typeof(CameraMove));

	}

	public void Altitude (float force) {
		if (Config.Step != 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}


		// The raw value is stored before any suppression; it drives the audio pitch and lets
		// Strafe and Turn cancel themselves.
		forceAltitude = force;
		// Weak altitude input (below 0.4) is zeroed while turn input (Pad 2) or strafe input
		// (otherwise) exceeds 0.4.
		if (Config.Pad == 2) {
			if (Mathf.Abs (forceTourner) > 0.4f && Mathf.Abs(force) < 0.4f) {
				force = 0f;
			}
		} else {
			if (Mathf.Abs (forceStrafe) > 0.4f && Mathf.Abs(force) < 0.4f)  {
				force = 0f;
			}
		}

		// Raises small inputs to a magnitude of 0.25, then applies a gain of 1.9 and clamps. 0.1
		// becomes 0.475, and 0.6 becomes 1.14, clamped to 1.
		if (force > 0 && force < 0.25f) {
			force = 0.25f;
		}
		else if (force < 0 && force > -0.25f) {
			force = -0.25f;
		}
		force = force * 1.9f;
		
		if (force > 1f) {
			force = 1f;
		} else if (force < -1f) {
			force = -1f;
		}
		copterPhysique.setForce (2, force);

		if (forceAltitude > 0) {
			// Pitch follows the raw input: +1 gives 2 and -1 gives 0.5.
			thisAudio.pitch = forceAltitude/1.0f + 1.0f;
		} else {
			thisAudio.pitch = forceAltitude/2.0f + 1.0f;
		}

		rotatePale1.setSpeed (force * 200);
		rotatePale2.setSpeed (force * 200);
		rotateOmbre.setSpeed (force * 200);

		// Landing ends only once the processed climb exceeds 0.3; the rigidbody then becomes
		// non-kinematic so physics moves it.
		if (copterPhysique.Atterissage == 1 && force > 0.3f) {
			copterPhysique.Atterissage = 0;
			this.GetComponent<Rigidbody>().isKinematic = false;

		}
	}
	
	public void Strafe (float force) {
		if (Config.Step != 1 || copterPhysique.Atterissage == 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}

		forceStrafe = force;
		if (Config.Pad == 2) {
		} else {
			// Outside Pad 2, strafe is dropped while the altitude input exceeds 0.5.
			if (Mathf.Abs (forceAltitude) > 0.5f) {
				force = 0f;
			}
		}
		
		copterPhysique.setForce (4, force);

		// Strafe sets the Y rotation goal only while the turn value is below 0.4. rotYAccValue is
		// stored for Turn's matching check.
		if ( Mathf.Abs (rotYPadValue) < 0.4f) {
			copterPhysique.setGoalRotY (force);
		}
		rotYAccValue = force;
	}
	
	public void Forward (float force) {

		if (Config.Step != 1 || copterPhysique.Atterissage == 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}

		// Gain of 1.3 with a clamp: 0.5 gives 0.65 and 0.9 gives 1.
		force = force * 1.3f;
		if (force > 1f) {
			force = 1f;
		} else if (force < -1f) {
			force = -1f;
		}
		copterPhysique.setForce (3, force);
		copterPhysique.setGoalRotZ (force);
	}

	private float tmpTourner;
	private float forceAltitude;
	private float forceStrafe;
	private float forceTourner;
	private float aTourne;
	private float bTourne;
	private float cTourne;

		


	

	public void Turn (float force) {
		if (Config.Step != 1 || copterPhysique.Atterissage == 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}

		forceTourner = force;
		if (Config.Pad == 2) {
			if (Mathf.Abs (forceAltitude) > 0.5f && Mathf.Abs(force) < 0.4f) {
				force = 0f;
			}
		}

		tmpTourner = Mathf.Abs (force);

		// With phone constants, 0.5 gives 1.149*0.5 - 0.149 = 0.4255, times 1.2 = 0.51. Input
		// below c gives 0.
		if (tmpTourner < cTourne) {
			force = 0;
		}
		else if (force > 0) {
			force = aTourne * tmpTourner - bTourne;
		} else {
			force = -(aTourne * tmpTourner - bTourne);
		}
		if (Config.Tablette) {
			force = force * 1.05f;
		} else {
			force = force * 1.2f;
		}
		
		if (force > 1f) {
			force = 1f;
		} else if (force < -1f) {
			force = -1f;
		}
		copterPhysique.setForce (1, force);
		rotYPadValue = force;

		// Turn takes over the Y rotation goal when strafe is weak or turn exceeds 0.6.
		if (Mathf.Abs (rotYAccValue) < 0.4f || Mathf.Abs(rotYPadValue) > 0.6f) {
			copterPhysique.setGoalRotY (force);
		}
	}
	
	public void ResetView (bool b) {
		if (Config.Step != 1 && Config.Step != 5) {
			return;
		}
		myCameraMove.setResetView (b);
	}
	public void RotateView (float x, float y) {
		
		if (Config.Step != 1 && Config.Step != 5) {
			return;
		}
		
		myCameraMove.setRotate(new Vector3(x, y, 0f));
	}
	
	/// <summary>
	/// Zeroes all four force channels and both rotation goals.
	/// </summary>
	public void Reset () {
		copterPhysique.setForce (1, 0);
		copterPhysique.setForce (2, 0);
		copterPhysique.setForce (3, 0);
		copterPhysique.setForce (4, 0);
		copterPhysique.setGoalRotY (0);
		copterPhysique.setGoalRotZ (0);
	}
	

	private MapGui myMap;
	public void ShowMap (bool b) {
	}





}
