/*
 * Turns player input into CarPhysics commands, gated by Config.Step. Driving input acts only in
 * step 1, and the first nonzero forward input in step 5 switches to step 1 and releases the brake.
 * StartMe must run before any handler: it looks up the collaborators by object name, takes the
 * steering curves from ControlSettings and starts with the brake fully on. Camera and map handlers
 * also accept step 5, and the brake button goes through GyroManage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMove : MonoBehaviour {

	private CameraMove myCameraMove;
	private ManageGUI myGui;
	private MapGui myMap;
	private CarPhysics myCar;
	private AnimationCurve TURN_CURVE_WHEEL;
	private AnimationCurve TURN_CURVE_TILT;

	private bool isBreaking;

	private GyroManage myGyrophare;
	
	private ManageDialog myDialogs;


	// Use this for initialization
	public void StartMe () {

		myCar = (CarPhysics) GetComponent(typeof(CarPhysics));
		myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		myGyrophare = (GyroManage)GetComponent(typeof(GyroManage));
		myGui = (ManageGUI)GameObject.Find ("GuiControl").GetComponent (typeof (ManageGUI));
		myMap = GameObject.Find("MapButton").GetComponent<MapGui> ();
		
		myDialogs = GameObject.Find ("GuiManager").GetComponent<ManageDialog>();

		var myControlSettings = (ControlSettings)GameObject.Find ("Main Camera").GetComponent(typeof(ControlSettings));
		TURN_CURVE_WHEEL = myControlSettings.TURN_CURVE_WHEEL;
		TURN_CURVE_TILT = myControlSettings.TURN_CURVE_TILT;

		isBreaking = true;
		myCar.InputBreak (1);
		myGui.RefreshBreakTexture(!isBreaking);
	}

	public void Forward (float force) {

		// Only the sign of the input reaches the motor, so any partial push is full throttle (-0.3
		// becomes -1). Exactly zero cuts the motor and turns on inertia.
		if (Config.Step == 1) {
			if (Mathf.Approximately(force, 0f)) {
				myCar.InputMotor (0f);
				myCar.AddInertie (true);
			} else {
				myCar.InputMotor (Mathf.Sign (force));
				myCar.AddInertie (false);
			}
		} else {
			if (Config.Step == 5) {

				if (force != 0f) {
					Config.Step = 1;
					isBreaking = false;
					myCar.InputBreak (0f);
					myGui.RefreshBreakTexture(!isBreaking);
				}
			}
		}
	}

	public void Turn (float force) {
		if (Config.Step != 1) {
			return;
		}
		float real_force;
		// Button mode scales the input linearly by 0.7. Wheel and tilt modes pass the magnitude
		// through a curve and restore the sign, so -0.5 becomes -curve(0.5).
		if (Config.PadMode == 1) {
			real_force = force * 0.7f;
		} else if (Config.PadMode == 2) {
			real_force = TURN_CURVE_WHEEL.Evaluate(Mathf.Abs(force)) * Mathf.Sign (force);
		} else {
			real_force = TURN_CURVE_TILT.Evaluate(Mathf.Abs(force)) * Mathf.Sign (force);
		}

		myCar.InputSteer (real_force);
	}
	
	public void ResetView (bool b) {
		if (Config.Step != 1 && Config.Step != 5) {
			return;
		}
		myCameraMove.setResetView (b);
	}

	public void ShowMap (bool b) {
		
		// Outside steps 1 and 5 the map is forced hidden whatever b is.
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
	
	public void RotateView (float x, float y) {
		
		if (Config.Step != 1 && Config.Step != 5) {
			return;
		}
		
		// Camera rotation input is dropped while an achievement dialog is up.
		if (myDialogs.activeAchievement) {
			return;
		}
		
		myCameraMove.setRotate(new Vector3(x, y, 0f));
	}

	
	public void Action () {
		if (Config.Step != 1 && Config.Step != 5) {
			return;
		}
	}
	
	public void Breaks () {

		if (Config.Step != 1 && Config.Step != 5) {
			return;
		}

		// The brake texture gets the negation of SetGyro's result, the same convention as
		// StartMe's !isBreaking.
		bool myBreak = myGyrophare.SetGyro ();
		
		myGui.RefreshBreakTexture(!myBreak);

	}

	public void Reset (bool turn) {
		myCar.InputMotor (0f);
		if (turn) {
			// Motor off and brake full. When turn is set, the wheels are left at 0.05 times
			// Utils.nbRandomSens() instead of straight.
			myCar.InputSteer (Utils.nbRandomSens() * 0.05f);
		} else {
			myCar.InputSteer (0f);
		}
		myCar.InputBreak (1f);

		if (myGyrophare) myGyrophare.SetForceGyro(false);

		myGui.RefreshBreakTexture(true);
	}
}
