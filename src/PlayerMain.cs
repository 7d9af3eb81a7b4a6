using UnityEngine;

/// <summary>
/// The player car: Config.MyPlayer. It starts PlayerMove and the input layers, and hands
/// PlayerMove to the input each frame. Keyboard and mouse drive until the first touch, then the
/// touch pads (with the tilt when Config.PadMode is 0) take over.
/// </summary>
public class PlayerMain : MonoBehaviour {

	public CarPhysics carPhysics;
	public PlayerMove playerMove;
	public GyroManage myGyro;
	public GameObject InteriorHD;

	private InputClavier myInputClavier;
	private InputTactil myInputTactil;
	private bool isTactil = false;

	void Awake () {
		Config.MyPlayer = this;
		if (!carPhysics) carPhysics = GetComponent<CarPhysics> ();
		if (!playerMove) playerMove = GetComponent<PlayerMove> ();
		if (!myGyro) myGyro = GetComponent<GyroManage> ();

		myInputClavier = GetComponent<InputClavier> ();
		if (!myInputClavier) myInputClavier = gameObject.AddComponent<InputClavier> ();
		// InputTactil looks for its InputGyro on this same object.
		if (!GetComponent<InputGyro> ()) gameObject.AddComponent<InputGyro> ();
		myInputTactil = GetComponent<InputTactil> ();
		if (!myInputTactil) myInputTactil = gameObject.AddComponent<InputTactil> ();

		// In Awake: StartUp makes the car while the city wakes, so the scene's objects exist, and
		// ManageMission.Start resets PlayerMove before this car's own Start would run.
		playerMove.StartMe ();
		myInputClavier.StartMe ();
		myInputTactil.StartMe ();
	}

	void Update () {
		// The controls are off during intros, dialogs and pauses.
		if (Config.AllControl != null && !Config.AllControl.activeSelf) {
			return;
		}
		if (Input.touchCount > 0) {
			isTactil = true;
		}
		if (isTactil) {
			myInputTactil.UpdateMe (playerMove);
		} else {
			myInputClavier.UpdateMe (playerMove);
		}
	}
}
