using UnityEngine;

/// <summary>
/// Cone course on the "Mission" object. Each cone touched by the car (GrassTouched, layer 8 at
/// Step 1) counts in Config.currentScore, which the score panel shows as a barrier touched, and
/// loses the course. The car (layer 8) crossing the finish line, a trigger on "Mission", wins it.
/// </summary>
public class CheckMain : MonoBehaviour
{
	void Start () {
		Config.currentScore = 0;
	}

	public void TouchCone () {
		Config.currentScore++;
		Config.failedExplication = "接触路障...";
		Config.myMissionManager.LostMission ();
	}

	void OnTriggerEnter (Collider col) {
		if (Config.Step == 1 && col.gameObject.layer == 8)
			Config.myMissionManager.WinMission ();
	}
}
