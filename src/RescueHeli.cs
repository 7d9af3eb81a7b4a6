/*
 * Runs a helicopter rescue mission as a step machine held in Step. The steps are an intro camera
 * shot, flying to a beacon, a slowed approach, a ladder climb, and the flight back past a second
 * set of stars. Update drives the timed intro and the climb. EnterSlowMode, EnterLadderCheck and
 * SafeInCopter each advance Step only from the step just before their own, so calls out of order
 * do nothing. isFinnished stops Update and these steps once the mission is won or lost, and Awake
 * finds shared scene objects by name and hands this instance to the player's PlayerMoveCopter2.
 */
using UnityEngine;
using UnityEngine.UI;

public class RescueHeli : MonoBehaviour {

    /// <summary>
    /// Set by MissionOK or DeathMan; once true, Update and the step methods return at once.
    /// </summary>
    bool isFinnished;
    ManageGUI myGui;
    /// <summary>
    /// Rope state toggled by SecondBT; false means the next press extends the rope.
    /// </summary>
    bool SecondBTOn;
    CameraMove myCameraMove;
    public Transform CameraFirstPos;
    public Transform CameraClimbLadder;
    public ManBrain myMan;
    public Ladder myLadder;
    ManageMission manageMission;

    public GameObject CheckLadder;
    public int Step;
    Write myWrite;
    /// <summary>
    /// Seconds spent in the intro step, reset to 0 when it ends.
    /// </summary>
    float count;

    /// <summary>
    /// Title and pronoun spliced into messages; Start swaps both for the other form when the
    /// mission's opt1 is 1.
    /// </summary>
    string manwoman = "先生";
    string herhim = "他";
    public Transform Beacon1pos;
    public Transform Beacon2pos;
    public Transform Beacon2bpos;
    public Transform Beacon;

    HelicopterController myHeli;
    Clignote myWarn;

    //step:
    const int stepIntro = 0;
    const int stepGoBeacon = 1;
    const int stepSlowMode = 2;
    const int stepLadder = 3;
    const int stepMenInCopter = 4;
    const int stepManClimbLadder = 5;
    const int stepGoBack = 6;
    /// <summary>
    /// Set in EnterLadderCheck so that Update calls GoLadder a single time, on the first frame the
    /// ladder reports ready.
    /// </summary>
    bool once;
    /// <summary>
    /// Forward max speed captured in Start, restored by SafeInCopter after slow mode has capped it
    /// at 15.
    /// </summary>
    float initSpeedHeli;
    /// <summary>
    /// Stars for the way back; hidden until the passenger is safe in the helicopter.
    /// </summary>
    public GameObject Star2;
    void Awake() {
        myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myHeli = GameObject.Find("Player").GetComponent<HelicopterController>();       
        myWarn = (Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        PlayerMoveCopter2 myphc2 = (PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
        // Registers this mission with the player's PlayerMoveCopter2 component.
        myphc2.myRescueHeli = this;
    }
    // Use this for initialization
    void Start() {
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
        initSpeedHeli = myHeli.FORWARD_MAXSPEED;
        myGui.RefreshSecondBTTexture(false);
        Star2.SetActive(false);
        
        CheckLadder.SetActive(false);
        if (Config.currentMISSION.opt1 == 1) { manwoman = "女士"; herhim = "她"; }

        isFinnished = false;
        count = 0;
        Step = stepIntro;
        StartCameraIntro();
        myWrite.InstructionMsg("一位 " + manwoman + " 需要帮助. 跟着你的警车去帮助 " + herhim, 0, 1);
    }

    void StartCameraIntro() {
        // Detaches the camera to CameraFirstPos, aimed 2 units above the man, and turns player
        // controls off until the intro ends.
        myCameraMove.DecrocheAndGo(CameraFirstPos.position, myMan.transform.position + myMan.transform.up * 2, CameraFirstPos.right);
        Config.AllControl.SetActive(false);
    }


    // Update is called once per frame
    void Update() {
        if (isFinnished) return;

        switch (Step) {
            case stepIntro:
                count += Time.deltaTime;
                // Input counts only after 2 s. A click then, or 10 s passing, moves to the beacon
                // step: a click at 3 s advances, and with no click the step advances at 10 s.
                if (count > 2) {
                    if (Input.GetMouseButtonDown(0) || count > 10) {
                        
                        Step = stepGoBeacon;
                        count = 0;
                        myWrite.InstructionEnd();
                        myCameraMove.StopDecroche(true);
                        Config.AllControl.SetActive(true);
                        // Moves the shared beacon object to the first target.
                        Beacon.position = Beacon1pos.position;
                        myWrite.ecrireTopLeft("Go help the " + manwoman, 0, true);
                    }
                }
                break;
            case stepManClimbLadder:
                // Called every frame of the climb while controls are off.
                myHeli.SetForceReset();
                if (myLadder.isLadderReady && once) {
                    once = false;
                    myMan.GoLadder();
                }
                break;
        }
    }
    public void MissionOK() {
        isFinnished = true;
        myMan.OutCopter();

        // Stars come from currentScore, which getStar counts. With star2 = 1 and star3 = 2, a
        // score of 1 gives 2 stars and 0 gives 1.
        if (Config.currentScore >= Config.currentMISSION.star3) Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2) Config.winNbStar = 2;
        else Config.winNbStar = 1;
        Config.winScore = Config.currentScore.ToString();
    }
    public void SecondBT() {
        // The texture refresh gets the state from before the toggle; the first press extends the
        // rope.
        myGui.RefreshSecondBTTexture(SecondBTOn);

        if (!SecondBTOn) {
            myLadder.ExtandRope();
        }
        else myLadder.RetractRope();
        SecondBTOn = !SecondBTOn;
    }
    public void EnterSlowMode() {
        if (isFinnished) return;

        if (Step == stepGoBeacon) {
            Step = stepSlowMode;
            // Caps forward speed at 15 and spreads it to the other limits through
            // ChangeAllMaxspeed; then hides the beacon and shows the ladder checkpoint.
            myHeli.FORWARD_MAXSPEED = 15;
            myHeli.ChangeAllMaxspeed();
            myWrite.InstructionMsg("太好了，现在放下梯子，去检查站", 7, 0.3f);
            Beacon.gameObject.SetActive(false);
            CheckLadder.SetActive(true);
        }
    }
    public void EnterLadderCheck() {
        if (isFinnished) return;

        if (Step == stepSlowMode) {
            Step = stepManClimbLadder;

            myLadder.ExtandRope();
            Config.AllControl.SetActive(false);
            Config.showGUI = false;
            once = true;
            // Snaps the helicopter onto the checkpoint's pose so the climb starts from a fixed
            // place. Drag is set to 5, controls and GUI are off, and the camera watches from below
            // and ahead.
            myHeli.transform.position = CheckLadder.transform.position;
            myHeli.transform.rotation = CheckLadder.transform.rotation;
            myCameraMove.DecrocheAndGo(CameraClimbLadder.position, myHeli.transform.position - myHeli.transform.up * 4 + myHeli.transform.forward * 8, Vector3.zero);
            myHeli.ForceDrag = 5;
            CheckLadder.SetActive(false);
        }
    }
    public void SafeInCopter() {
        if (isFinnished) return;

        if (Step == stepManClimbLadder) {
            Step = stepGoBack;
            Config.AllControl.SetActive(true);
            myLadder.RetractRope();
            myCameraMove.StopDecroche(true);
            myHeli.ForceDrag = 0;
            myWarn.setWarning(true);
            Beacon.position = Beacon2pos.position;
            Beacon.gameObject.SetActive(true);
            myWrite.InstructionMsg("回基地去", 5, 1);
            myWrite.ecrireTopLeft("回基地去", 0, true);
            myHeli.FORWARD_MAXSPEED = initSpeedHeli;
            myHeli.ChangeAllMaxspeed();
            Config.showGUI = true;
            // Turns the helicopter toward Beacon2bpos at its own height, so only its heading
            // changes.
            myHeli.transform.LookAt(new Vector3(Beacon2bpos.position.x, myHeli.transform.position.y, Beacon2bpos.position.z));
            Star2.SetActive(true);
        }
    }

    public void DeathMan() {
        isFinnished = true;
        // The failure explanation is set before LostMission is called.
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "你伤了这位 " + manwoman;
        manageMission.LostMission();
    }
    public void getStar() {
        GetComponent<AudioSource>().Play();
        // Each collected star adds one to the score that MissionOK grades.
        Config.currentScore++;
    }
}
