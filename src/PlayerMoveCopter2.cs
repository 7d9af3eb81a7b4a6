/*
 * Gives HelicopterController the same input interface. Each axis's magnitude goes through an
 * AnimationCurve from ControlSettings, the sign is restored, and the result goes to that axis's
 * setter. Input acts only in step 1; nonzero input in step 5 switches to step 1 but is itself
 * dropped. SecondBT routes a second button to the handler for the current mission type.
 */
using UnityEngine;

public class PlayerMoveCopter2 : MonoBehaviour {

	private HelicopterController copterPhysique;
	private CameraMove myCameraMove;

	private AnimationCurve FORWARD_CURVE;
	private AnimationCurve TURN_CURVE;
	private AnimationCurve STRAFE_CURVE;
	private AnimationCurve THRUST_CURVE;
	private AnimationCurve GYRO_CURVE;

	private MapGui myMap;

	/// <summary>
	/// The lookups go by object name, and the curves are read from the ControlSettings on "Main
	/// Camera".
	/// </summary>
	void Awake () {
		copterPhysique = (HelicopterController)gameObject.GetComponent(typeof(HelicopterController));
		myCameraMove = (CameraMove)GameObject.Find ("Main Camera").GetComponent(typeof(CameraMove));
		myMap = GameObject.Find("MapButton").GetComponent<MapGui> ();
		var myControlSettings = (ControlSettings)GameObject.Find ("Main Camera").GetComponent(typeof(ControlSettings));

		FORWARD_CURVE = myControlSettings.FORWARD_CURVE;
		GYRO_CURVE = myControlSettings.GYRO_CURVE;
		TURN_CURVE = myControlSettings.TURN_CURVE;
		STRAFE_CURVE = myControlSettings.STRAFE_CURVE;
		THRUST_CURVE = myControlSettings.THRUST_CURVE;
	}
	private float forceAltitude;
	private float tmpForce;
	public void Altitude (float force) {

		if (Config.Step != 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}

		// The raw altitude is kept so Strafe can cancel itself. Mathf.Sign(0) is 1, so zero input
		// sends THRUST_CURVE(0), which need not be zero.
		forceAltitude = force;
		
		tmpForce = THRUST_CURVE.Evaluate (Mathf.Abs (force)) * Mathf.Sign (force);
		copterPhysique.SetForceAltitude (tmpForce);
	}
	
	public void Strafe (float force) {
		if (Config.Step != 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}
		
			// Unlike PlayerMoveCopter there is no pad check here: strafe is zeroed whenever the
			// altitude input exceeds 0.5.
			if (Mathf.Abs (forceAltitude) > 0.5f) {
				force = 0f;
			}
		
		tmpForce = STRAFE_CURVE.Evaluate (Mathf.Abs (force)) * Mathf.Sign (force);
		copterPhysique.SetForceStrafe (tmpForce);
	}
	
	public void Forward (float force) {
		if (Config.Step != 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}

		// PadMode 2 shapes both forward and turn input with GYRO_CURVE instead of the axis's own
		// curve.
		if (Config.PadMode == 2) {
			tmpForce = GYRO_CURVE.Evaluate (Mathf.Abs (force)) * Mathf.Sign (force);
		} else {
			tmpForce = FORWARD_CURVE.Evaluate (Mathf.Abs (force)) * Mathf.Sign (force);
		}
		copterPhysique.SetForceForward (tmpForce);
	}

	public void Turn (float force) {
		
		if (Config.Step != 1) {
			if (Config.Step == 5 && force != 0f) {
				Config.Step = 1;
			}
			return;
		}

		if (Config.PadMode == 2) {
			tmpForce = GYRO_CURVE.Evaluate (Mathf.Abs (force)) * Mathf.Sign (force);
		} else {
			tmpForce = TURN_CURVE.Evaluate (Mathf.Abs (force)) * Mathf.Sign (force);
		}
		copterPhysique.SetForceRight (tmpForce);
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
	
	public void Reset () {
		copterPhysique.SetForceReset();
	}

	public void Repair () {
		copterPhysique.RepairRespawnHeli();
	}

	public RescueHeli myRescueHeli;
	public CanadairMain myCanadairMain;
	public WreckMain myWreckMain;
	public DockerBoat myDockerBoat;
	public DemolitionHeli myDemolitionMain;
	public NoEscapeRocket myEscapeRocket;
	public NoEscapeMagnet myEscapeMagnet;
	public void SecondBT () {
		// Types 34, 35, 37, 39, 30, 40 and 41 each go to one inspector-assigned handler; any other
		// type, or an unassigned handler, does nothing.
		if (Config.currentMISSION.Type == 34) {
			if (myRescueHeli != null) {
				myRescueHeli.SecondBT ();
			}
		}
		else if (Config.currentMISSION.Type == 35) {
			if (myCanadairMain != null) {
				myCanadairMain.SecondBT();
			}
		}
		else if (Config.currentMISSION.Type == 37) {
			if (myWreckMain != null) {
				myWreckMain.SecondBT ();
			}
		}
		else if (Config.currentMISSION.Type == 39) {
			if (myDockerBoat != null) {
				myDockerBoat.SecondBT();
			}
		}
		else if (Config.currentMISSION.Type == 30) {
			if (myDemolitionMain != null) {
				myDemolitionMain.SecondBT();
			}
		}
		else if (Config.currentMISSION.Type == 40) {
			if (myEscapeRocket != null) {
				myEscapeRocket.SecondBT ();
			}
		}
		else if (Config.currentMISSION.Type == 41) {
			if (myEscapeMagnet != null) {
				myEscapeMagnet.SecondBT();
			}
		}
	}
	
	public void ShowMap (bool b) {
		// As in PlayerMove, the map is forced hidden outside steps 1 and 5.
		if (Config.Step != 1 && Config.Step != 5) {
			myMap.wholemapHide();
			return;
		}
		if (b) {
			myMap.wholemapShow ();
		} else {
			myMap.wholemapHide ();
		}
	}
	
	
	
	
	
}
