/*
 * Runs the bridge mission without a weapon. It resets the Config scores and shows an objective
 * chosen by the mission's opt3. It counts opponents through isOUT and finishOK. When the finished
 * count reaches opt2, missionFin either wins with one to three stars from the pushed count, or
 * loses if no opponent was pushed.
 */
using UnityEngine;


public class NoescapeMain : MonoBehaviour
{
	private Write myWrite;
	private ManageMission manageMission;
	
	
    void Awake() {
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
	}
	
	//---------------------------------
	void Start () {
        // An opt3 of 1 switches the objective text to crashing the gangsters; any other value
        // keeps the bridge text.
        if (Config.currentMISSION.opt3 == 1) {
            myWrite.ecrireTopLeft("Crash all the gangsters !", 0, false);
        }
        else {
            myWrite.ecrireTopLeft("Push the opponents off the bridge !", 0, false);
        }
	}
	
	//---------------------------------
	public void isOUT(bool playMusic) {
		if(Config.Step!=1)return;

        Config.currentScore2++;
        Config.currentScore++;
        if (playMusic) GetComponent<AudioSource>().Play();

        // opt2 is the number of finished opponents that ends the mission; only currentScore, the
        // pushed count, decides win and stars.
        if (Config.currentScore2 >= Config.currentMISSION.opt2) {
			missionFin();
		}
	}
	
	//---------------------------------
	public void finishOK() {
        if (Config.Step != 1) return;
        Config.currentScore2++;
        if (Config.currentScore2 >= Config.currentMISSION.opt2) {
			missionFin();
		}
	}
	
	//---------------------------------
	private void missionFin() {
        // Zero pushed means every finished opponent got away, so the failure text is set before
        // the loss.
        if (Config.currentScore == 0) {
            myWrite.hasFailedExplication = true;
            myWrite.failedExplication = "All opponents are escaped...";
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


}
