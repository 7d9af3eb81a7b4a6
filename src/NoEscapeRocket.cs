/*
 * Runs a bridge mission in which the player uses rockets to push fleeing opponents off a bridge.
 * Awake and Start reset the shared Config scores. Awake also hooks this script into the player's
 * copter script. Each call to isOUT or finishOK counts one opponent as done, and isOUT also counts
 * it as pushed. Once the done count reaches the mission's opt2, missionFin turns the pushed count
 * into a win with stars or into a loss.
 */
using UnityEngine;



public class NoEscapeRocket : MonoBehaviour
{
	private Write myWrite;
	private ManageMission manageMission;
	
	public AudioSource audioOk;
	
	public WeaponSystem myRockets;
	
    void Awake() {
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		PlayerMoveCopter2 player=(PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
		// Registers this script on the player's PlayerMoveCopter2, so that script holds a
		// reference back here.
		player.myEscapeRocket=this;
		
	}
	
	//---------------------------------
	void Start () {
		myWrite.ecrireTopLeft("把对手推下桥!",0,false);
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
		myWrite.InstructionMsg("歹徒要逃跑了。用火箭把他们从桥上推下来 !",10,0.5f);
	}

	//---------------------------------
	public void isOUT(bool playMusic) {
        // Counting happens only while Config.Step is 1; calls at any other step change nothing.
        if (Config.Step != 1) return;
		
		audioOk.PlayDelayed(1);
        Config.currentScore2++;
        Config.currentScore++;
		
		if(playMusic)GetComponent<AudioSource>().Play();

        // currentScore2 counts every finished opponent, pushed or not, so it reaches opt2 once all
        // of them are accounted for.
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
        // A zero here means no isOUT call was counted, so every finished opponent got away and the
        // mission is lost.
        if (Config.currentScore == 0) {
            myWrite.hasFailedExplication = true;
            myWrite.failedExplication = "所有的对手都逃脱了...";
			manageMission.LostMission();
		} else {
            // Example: with star3 4 and star2 2, three pushed gives 2 stars and one pushed gives 1
            // star.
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

	// PUBLIC

	public void SecondBT() {
		// The secondary button fires the assigned rocket weapon system.
		myRockets.Launch();
	}

}
