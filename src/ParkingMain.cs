/*
 * Tracks a follow mission. Start resets the Config scores and shows the objective, getStar plays a
 * sound and adds one point, and MissionOK sets the stars from star3 and star2 along with the win
 * score.
 */
using UnityEngine;

public class ParkingMain : MonoBehaviour
{
	Write myWrite;
	CarPhysics myPlayer;

    void Awake() {
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
    }

    //-------
    void Start() {
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
        myWrite.ecrireTopLeft("Follow your friend", 0, true);
    }

    //---------------------------------
    public void MissionOK() {
        // Any score below star2, including zero, still gives 1 star.
        if (Config.currentScore >= Config.currentMISSION.star3)
            Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2)
            Config.winNbStar = 2;
        else
            Config.winNbStar = 1;
        Config.winScore = Config.currentScore.ToString();
    }
    public void getStar(){
		GetComponent<AudioSource>().Play();
		Config.currentScore++;
	}
}
