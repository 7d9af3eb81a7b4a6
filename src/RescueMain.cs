/*
 * Runs a timed drive to a crash site. A countdown starts at the mission's opt1 seconds and is
 * shown through Config.winScore; reaching zero fails the mission, and stopping near Beacon wins
 * it. Each frame while Config.Step is 1, it also writes the flat distance to the beacon into
 * Config.currentScore.
 */
using UnityEngine;

public class RescueMain : MonoBehaviour {

    float mytime;
    public bool isFinnished;
    Write myWrite;
    public Transform Beacon;
    CarPhysics myPlayer;
    ManageMission manageMission;

    string Msg1 = "前往飞机失事地点\n快走 !!";

    void Awake() {
        myPlayer = GameObject.Find("Player").GetComponent<CarPhysics>();
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
    }
    // Use this for initialization
    void Start() {
        isFinnished = false;
        
        Config.currentScore = 0;
        mytime = Config.currentMISSION.opt1;
        Config.winScore = mytime.ToString("F1");
        isFinnished = false;
        myWrite =(Write) GameObject.Find("Main Camera").GetComponent(typeof(Write));
        // An opt2 of 1 picks the other destination message.
        if(Config.currentMISSION.opt2==1) Msg1= "去车祸地点\n快走 !!";
        myWrite.ecrireTopLeft(Msg1, 0, true);
    }

    // Update is called once per frame
    void Update() {
        if (Config.Step == 1 && !isFinnished) {
            mytime -= Time.deltaTime;
            if (mytime < 0) {
                mytime = 0;
                missionFailed();
            }
            Config.winScore = mytime.ToString("F1");

            // Distance on the XZ plane, ignoring height.
            float dist = Vector2.Distance(new Vector2(Beacon.position.x, Beacon.position.z), new Vector2(myPlayer.transform.position.x, myPlayer.transform.position.z));

            // The shown score is the distance divided by 1.8 and rounded, so 90 units gives 50.
            Config.currentScore = Mathf.RoundToInt(dist / 1.8f);
            // Winning needs a speed under 10 while less than 30 units from the beacon.
            if (myPlayer.Speed < 10 && dist < 30) missionOK();
        }
    }
    void missionFailed() {
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "太晚了...";
        manageMission.LostMission();
    }
    public void missionOK() {
        isFinnished = true;
        // Grades from the time left, read back from its text form. For example, 12.3 s with star3
        // = 10 gives 3 stars; the thresholds use strict greater-than.
        float stime = float.Parse(Config.winScore);
        if (stime > Config.currentMISSION.star3) Config.winNbStar = 3;
        else if (stime > Config.currentMISSION.star2) Config.winNbStar = 2;
        else Config.winNbStar = 1;
        Config.winScore = stime.ToString();
        manageMission.WinMission();

    }

}
