using UnityEngine;

/// <summary>
/// The police light bar ("gyrophare") and siren of the player car.
/// </summary>
public class GyroManage : MonoBehaviour {

	public GameObject Gyrophare;
	public AudioSource Siren;

	private bool isOn = false;

	/// <summary>
	/// Switches the lights and siren over and returns the new state, true when on.
	/// </summary>
	public bool SetGyro () {
		SetForceGyro (!isOn);
		return isOn;
	}

	public void SetForceGyro (bool on) {
		isOn = on;
		if (Gyrophare) {
			Gyrophare.SetActive (on);
		}
		if (Siren) {
			if (on) {
				if (!Siren.isPlaying) Siren.Play ();
			} else {
				Siren.Stop ();
			}
		}
	}
}
