using UnityEngine;

/// <summary>
/// Controller for the magnet push-off mission (type 41), like NoEscapeRocket: opponents carried
/// off by the magnet or fallen from the bridge count as out. Awake registers this script on the
/// player's PlayerMoveCopter2, whose second button drops what the magnet holds.
/// </summary>
public class NoEscapeMagnet : MonoBehaviour
{
	private Write myWrite;
	private ManageMission manageMission;

	public AudioSource audioOk;

	public Aimant myAimant;

	void Awake() {
		Config.winScore = "0";
		Config.currentScore = 0;
		Config.currentScore2 = 0;
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		PlayerMoveCopter2 player = (PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
		player.myEscapeMagnet = this;
	}

	void Start () {
		myWrite.ecrireTopLeft("把对手推下桥!", 0, false);
		myWrite.InstructionMsg("歹徒要逃跑了。用磁铁把他们从桥上抓走 !", 10, 0.5f);
	}

	public void isOUT(bool playMusic) {
		if (Config.Step != 1) return;

		audioOk.PlayDelayed(1);
		// currentScore2 counts every opponent resolved, currentScore only those put out.
		Config.currentScore2++;
		Config.currentScore++;

		if (playMusic) GetComponent<AudioSource>().Play();

		if (Config.currentScore2 >= Config.currentMISSION.opt2) {
			missionFin();
		}
	}

	public void finishOK() {
		if (Config.Step != 1) return;
		Config.currentScore2++;
		if (Config.currentScore2 >= Config.currentMISSION.opt2) {
			missionFin();
		}
	}

	private void missionFin() {
		if (Config.currentScore == 0) {
			myWrite.hasFailedExplication = true;
			myWrite.failedExplication = "所有的对手都逃脱了...";
			manageMission.LostMission();
		} else {
			int score = (int)Config.currentScore;
			if (score >= Config.currentMISSION.star3)
				Config.winNbStar = 3;
			else if (score >= Config.currentMISSION.star2)
				Config.winNbStar = 2;
			else
				Config.winNbStar = 1;
			Config.winScore = score.ToString();
			manageMission.WinMission();
		}
	}

	public void SecondBT() {
		myAimant.DettachObj();
	}
}
