/*
 * Runs a timed drive-to-target mission: a camera intro with a delayed message, then a countdown
 * while the score shows the flat distance to the end point or to a movable beacon. OnEnable hooks
 * car damage reporting unless the mission's opt2 is 1, and OnDisable unhooks it and restores any
 * max speed raised in Start. The remaining time lives as text in Config.winScore, which MissionOK
 * parses back to grade stars before handing off to ManageMission. In two-step missions
 * MeetingFirst calls FistStepOk once the car is slow inside its trigger, and two seconds later the
 * beacon moves to its second position.
 */
using UnityEngine;

public class MeetingMain : MonoBehaviour
{

    float mytime = 0;
    public bool isFinnished = false;
    Write myWrite;
    public Transform CameraFirstPos;
    public Transform CameraFirstLook;
    public Transform EndMission;
    public string Msg1 = "你好，约翰，这是你最好的朋友鲍比。很高兴你搬到迈阿密市。也许我有份工作给你。和我一起去市中心的咖啡馆。再见 !";
    public string Msg2 = "去咖啡馆和鲍比一起喝";
    public float timeIntroMessage=7;
    Transform myPlayer;
    public GameObject CrashedSmokes;
    public GameObject IntroHide;
    ManageMission manageMission;
    float count;
    public bool StepIntro = true;
    CameraMove myCameraMove;
    public Transform ForcePosHeli;
    public bool Has2Step=false;
    public Transform FirstBecon;
    public Transform SecondBeacon;
    public Transform Beacon;
    public Transform LookAtSecondStep;
    public bool HighSpeed = false;
    public float HighSpeedValue = 300;
    private float lastMaxRealSpeed;

    void Awake()
    {
        myPlayer = Config.MyPlayer.transform;
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
        // The tutorial key is reset and written to disk as soon as the mission object wakes.
        PlayerPrefs.SetInt("tutorial", 0);
        PlayerPrefs.Save();
    }
 
    void OnEnable()
    {
        if (Config.currentMISSION != null && Config.currentMISSION.opt2 == 1)
        {
            return;
        }
        // Damage starts full at 1 and is shown and tracked only for missions whose opt2 is not 1.
        Config.CarDamage = 1f;
        Config.ShowCarDamage = true;
        Config.MyPlayer.carPhysics.GetCarDamageFunc += GetCarDamage;
    }

    void OnDisable()
    {
        if (HighSpeed)
        {
            Config.MyPlayer.carPhysics.SetRealMaxspeed(lastMaxRealSpeed);
        }
        if (Config.currentMISSION.opt2 == 1)
        {
            return;
        }
        Config.ShowCarDamage = false;
        Config.MyPlayer.carPhysics.GetCarDamageFunc -= GetCarDamage;
    }

    // Use this for initialization
    void Start()
    {
        Config.currentScore = 0f;
        // opt1 is the time limit in seconds, counted down in Update during the active step.
        mytime = Config.currentMISSION.opt1;
        Config.winScore = mytime.ToString("F1");
        isFinnished = false;
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myWrite.ecrireTopLeft(Msg2, 0, true);
        StartCameraIntro();
        Invoke("IntroMessage", timeIntroMessage);
        if (HighSpeed)
        {
            // The car's previous max speed is stored before raising it so OnDisable can put it
            // back.
            lastMaxRealSpeed = Config.MyPlayer.carPhysics.GetRealMaxspeed();
            Config.MyPlayer.carPhysics.SetRealMaxspeed(HighSpeedValue);
        }
    }

    void IntroMessage()
    {
        myWrite.InstructionMsg(Msg1, 0, 0.5f);
    }


    void StartCameraIntro()
    {
        // The camera detaches to the intro viewpoint, and player controls and the end trigger stay
        // off until the intro is skipped in Update.
        myCameraMove.DecrocheAndGo(CameraFirstPos.position, CameraFirstLook.position, -CameraFirstPos.right);
        Config.AllControl.SetActive(false);
        EndMission.gameObject.SetActive(false);
    }

    public void GetCarDamage()
    {
        if (Config.Step == 1 && !isFinnished)
        {
            // Each damage report during the active step removes 0.1 of the starting 1, so after
            // about ten hits the car smokes and the mission fails.
            Config.CarDamage -= 0.1f;
            if (Config.CarDamage <= 0)
            {
                CrashedSmokes.SetActive(true);
                missionFailed("Your car is badly damaged...");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        /*Gestion de lintro*/
        if (StepIntro)
        {
            count += Time.deltaTime;
            // The intro can only be skipped after five seconds; skipping cancels the pending
            // IntroMessage, hands the camera back and re-enables controls and the end trigger.
            if (count > 5)
            {
                if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
                {
                    CancelInvoke();
                    StepIntro = false;
                    myWrite.InstructionEnd();
                    myCameraMove.StopDecroche(true);
                    Config.AllControl.SetActive(true);
                    EndMission.gameObject.SetActive(true);
                    if (Has2Step)
                    {
                        Beacon.transform.position = FirstBecon.transform.position;
                    }
                    if (IntroHide)
                    {
                        IntroHide.SetActive(false);
                    }
                }
            }
        }
        else
        {

            /*Gestion de la mission*/
            float dist;
            if (Has2Step)
            {
                dist = Vector2.Distance(new Vector2(Beacon.position.x, Beacon.position.z), new Vector2(myPlayer.transform.position.x, myPlayer.transform.position.z));
            }
            else
            {
                dist = Vector2.Distance(new Vector2(EndMission.position.x, EndMission.position.z), new Vector2(myPlayer.transform.position.x, myPlayer.transform.position.z));
            }
            // The score is the flat xz distance divided by 1.8 and rounded; 90 units away shows
            // 50.
            Config.currentScore = Mathf.RoundToInt(dist / 1.8f);

            //Mission limited in time
            if (Config.Step == 1 && !isFinnished)
            {
                mytime -= Time.deltaTime;
                if (mytime < 0)
                {
                    mytime = 0;
                    missionFailed("你太慢了...");
                }
                // winScore holds the remaining time with one decimal, the value MissionOK reads
                // back.
                Config.winScore = mytime.ToString("F1");
            }
        }
    }

    void missionFailed(string msg)
    {
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = msg;
        manageMission.LostMission();
    }

    public void MissionOK()
    {
        isFinnished = true;
        // Stars compare the remaining seconds against thresholds, so finishing sooner earns more.
        // With star3 = 30 and star2 = 15, 20.0 seconds left gives 2 stars when opt2 is 1;
        // otherwise 3 stars needs CarDamage above 0.69 plus time above star2, and star3 is not
        // used.
        float currentTime = float.Parse(Config.winScore);
        if (Config.currentMISSION.opt2 == 1)
        {//Safe driver
            if (currentTime > Config.currentMISSION.star3)
            {
                Config.winNbStar = 3;
            }
            else if (currentTime > Config.currentMISSION.star2)
            {
                Config.winNbStar = 2;
            }
            else
            {
                Config.winNbStar = 1;
            }
        }
        else
        {//Fast driver
            if (Config.CarDamage > 0.69f && currentTime > Config.currentMISSION.star2)
            {
                Config.winNbStar = 3;
            }
            else if (currentTime > Config.currentMISSION.star2)
            {
                Config.winNbStar = 2;
            }
            else
            {
                Config.winNbStar = 1;
            }
        }

        /*Les missions d'injustice peuvent forcer la position du copter pour que les 2 hélicos ne soient pas décollees*/
        if (ForcePosHeli)
        {
            Config.ForcePositionCopter = ForcePosHeli.position;
            Config.ForceRotationCopter = ForcePosHeli.rotation;
        }

        Config.winScore = currentTime.ToString();
        manageMission.WinMission();
    }

    public void FistStepOk()
    {
        Invoke("RetournCar", 2);
    }

    void RetournCar()
    {
        // Moving the shared beacon switches Update's distance score to the second target, and the
        // fade covers the player car being turned to LookAtSecondStep's rotation.
        Beacon.transform.position = SecondBeacon.transform.position;
        myWrite.InstructionMsg("干得好，现在去岛上的房子把钱袋放下来",6, 0.5f);
        myWrite.ecrireTopLeft("去岛上的房子", 0, true);
        myCameraMove.SetFade();
        Config.MyPlayer.transform.rotation = LookAtSecondStep.rotation;
    }
}
