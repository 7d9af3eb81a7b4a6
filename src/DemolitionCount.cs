using UnityEngine;

/// <summary>
/// Counts the targets popped in the demolition mission (DemolitionOne calls touchObject once per
/// target). Popping the last one wins the mission.
/// </summary>
public class DemolitionCount : MonoBehaviour
{
	ManageMission manageMission;
	int nbTarget;
	bool isFinnished;

	void Start () {
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		nbTarget = FindObjectsOfType<DemolitionOne>().Length;
		Config.currentScore = 0;
		Config.winScore = "0";
	}

	public void touchObject () {
		if (isFinnished)
			return;
		Config.currentScore++;
		Config.winScore = Config.currentScore.ToString();
		if (Config.currentScore >= nbTarget) {
			isFinnished = true;
			Config.winNbStar = 3;
			manageMission.WinMission();
		}
	}
}
