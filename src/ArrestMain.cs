/*
 * Runs a timed mission in which the player must stop an AI car. Start loads the time limit from
 * Config.currentMISSION.opt1 and plays a camera intro; Update waits until the intro is dismissed,
 * then counts down while Config.Step is 1 and fails the mission at zero. Success comes when aiCar
 * reports IsCrashed or when repeated SetCarDamage calls fill CarDamage to 1; both schedule
 * MissionOK, which rates stars from the time left. OnGUI draws the damage gauge under the top-left
 * label.
 */
using UnityEngine;

public class ArrestMain : MonoBehaviour
{
    public bool isFinnished;
    public Transform CameraFirstPos;
    public Transform CameraFirstLook;

    public string Msg1 = "帮派里有个叛徒。他偷了很多钱。抓住他并逮捕他的车 !";
    public string MsgFailed = "叛徒逃跑了...";
    private ManageMission manageMission;
    private float mytime;
    private float count;
    private Write myWrite;
    private CameraMove myCameraMove;

    public AICarController aiCar;

    /// <summary>
    /// While true, Update handles only intro dismissal and skips all mission logic.
    /// </summary>
    public bool StepIntro = true;

    private Rect rectTextureD;
    private Rect rectTextureFillD;
    private float filldamageMax;
    private float filldamageMin;
    public Texture2D JaugeDist;
    public Texture2D JaugeFill;
    public float CarDamage;

    public Transform ForcePosHeli;
    public GameObject DecorsIntro;

    private void Awake()
    {
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
    }

    void Start ()
    {
        isFinnished = false;
        Config.currentScore = 0f;
        mytime = Config.currentMISSION.opt1;
        // winScore holds the remaining time as text with one decimal; MissionOK parses it back.
        Config.winScore = mytime.ToString("F1");
        myWrite = (Write)GameObject.Find ("Main Camera").GetComponent(typeof(Write));
        myWrite.ecrireTopLeft("Stop the car", 0, true);
        StartCameraIntro();
        Invoke("IntroMessage", 1f);

        float NCWidth = 256f * Config.WidthRatio * 0.57f;
        float NCHeight = 50f * Config.WidthRatio * 0.54f;

        // Bounds of the fill area inside the gauge texture, e.g. NCWidth 200 gives min 45.3 and
        // max 193.0.
        filldamageMax = NCWidth * 0.96484375f;
        filldamageMin = NCWidth * 0.2265625f;

        rectTextureD = new Rect(Screen.width - NCWidth, 0f, NCWidth, NCHeight);
        rectTextureFillD = new Rect(rectTextureD.x + filldamageMin, rectTextureD.y, 0f, NCHeight);
    }

    void IntroMessage()
    {
        myWrite.InstructionMsg(Msg1, 0f, 0.5f);
    }

    void StartCameraIntro ()
    {
        myCameraMove.DecrocheAndGo(CameraFirstPos.position, CameraFirstLook.position, -CameraFirstPos.right);

        Config.AllControl.SetActive(false);
    }

    void Update()
    {
        if (StepIntro)
        {
            count += Time.deltaTime;
            // The intro can only be dismissed after 5 seconds.
            if (count > 5f)
            {
                if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
                {
                    // Also cancels IntroMessage if it has not fired yet.
                    CancelInvoke();
                    StepIntro = false;
                    myWrite.InstructionEnd();
                    myCameraMove.StopDecroche(true);
                    Config.AllControl.SetActive(true);
                    DecorsIntro.SetActive(false);
                }
            }
            return;
        }

        // isFinnished ensures MissionOK is scheduled only once, whichever path ends the mission.
        if (aiCar.IsCrashed && !isFinnished)
        {
            isFinnished = true;
            CarDamage = 1f;
            Invoke("MissionOK", 0.8f);
        }
        else
        {
            if (Config.Step == 1 && !isFinnished)
            {
                mytime -= Time.deltaTime;
                if (mytime < 0f)
                {
                    mytime = 0f;
                    isFinnished = true;
                    missionFailed(MsgFailed);
                }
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

    void MissionOK()
    {
        float d = float.Parse(Config.winScore);
        // More time left earns more stars, e.g. with star3 20 and star2 10, 15 seconds left gives
        // 2 stars.
        if (d > Config.currentMISSION.star3)
        {
            Config.winNbStar = 3;
        }
        else if (d > Config.currentMISSION.star2)
        {
            Config.winNbStar = 2;
        }
        else
        {
            Config.winNbStar = 1;
        }
        if (ForcePosHeli)
        {
            Config.ForcePositionCopter = ForcePosHeli.position;
            Config.ForceRotationCopter = ForcePosHeli.rotation;
        }
        Config.winScore = d.ToString();
        manageMission.WinMission();
    }

    void OnGUI()
    {
        if (!myWrite.isInstruction)
        {
            if (Config.Step == 1 || Config.Step == 5)
            {
                // Damage Jauge
                rectTextureD.y = myWrite.labelRectLeft.y + myWrite.labelRectLeft.height + 4f * Config.WidthRatio;
                rectTextureFillD.y = rectTextureD.y;
                // The fill's width is proportional to CarDamage and extends leftward from
                // filldamageMin short of the right screen edge.
                rectTextureFillD.width = (filldamageMax - filldamageMin) * CarDamage;
                rectTextureFillD.x = (Screen.width - filldamageMin) - rectTextureFillD.width;

                GUI.DrawTexture(rectTextureFillD, JaugeFill);
                GUI.DrawTexture(rectTextureD, JaugeDist);
            }
        }
    }

    public void SetCarDamage()
    {
        if (!isFinnished)
        {
            // At 0.15 per second, continuous calls fill the gauge from empty in about 6.7 seconds.
            CarDamage += Time.deltaTime * 0.15f;
            if (CarDamage >= 1f)
            {
                isFinnished = true;
                aiCar.ForceFinnishCrashed();
                Invoke("MissionOK", 0.8f); 
            }
        }
    }
}
