using UnityEngine;

/// <summary>
/// On the dialog Canvas. SavePref stores what StartUp reads back on the next load of the city
/// and nothing else writes: the car's place, the top speed and the distance driven.
/// </summary>
public class UIActive : MonoBehaviour {

	public void SavePref () {
		if (Config.MyPlayer != null) {
			Vector3 pos = Config.MyPlayer.transform.position;
			PlayerPrefs.SetFloat ("lastposX", pos.x);
			PlayerPrefs.SetFloat ("lastposY", pos.y);
			PlayerPrefs.SetFloat ("lastposZ", pos.z);
		}
		PlayerPrefs.SetFloat ("maxspeed", Config.MaxSpeed);
		PlayerPrefs.SetFloat ("distancekm", Config.DistanceKM);
		PlayerPrefs.Save ();
	}
}
