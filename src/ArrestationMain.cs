/*
 * Runs a timed arrest mission. Start reads the target car, driver profile and time limit from the
 * current mission config, gives the car a reference to this object and fills the HUD. During step
 * 1, Update runs the countdown and, once the player comes within 90 units, switches the waiting
 * car to running. SetCarDamage and AIFailedWater lead to MissionOK, and running out of time leads
 * to missionFailed. The isFinnished flag is shared by all of these, so only the first outcome
 * takes effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrestationMain : MonoBehaviour
{

    private bool isFinnished;
    private float mytime;

    private Transform myPlayer;
    private TSSimpleCar aiCar;

    /// <summary>
    /// Contact damage built up by SetCarDamage; the mission is won when it reaches NeedDamage.
    /// </summary>
    private float CarDamage;
    private float NeedDamage;

    private Config.ProfileType aiProfile;

    private Param2Point myParam2Point = new Param2Point();

    [Header("GOA")]
    public GameObject MissionUI;
    public Text ArrestTimeleft;
    public Text ArrestObjectif;
    public Text ArrestProfile;
    public RectTransform ArrestRadar;
    public Image ArrestProgress;

    // Use this for initialization

    void Start()
    {
        myPlayer = Config.MyPlayer.transform;
        aiCar = Config.currentRMISSION.ArrestCar;
        aiProfile = Config.currentRMISSION.ArrestProfile;
        aiCar.myArrestMission = this;

        NeedDamage = 0.9f;
        // The car's speed coefficient is set to 0 before the chase begins.
        aiCar.arrestAI.SetSpeedCoef(0);

        isFinnished = false;

        mytime = Config.currentRMISSION.Timeleft;
        Config.myPoliceDrift.PauseTraffic(false, true);

        RefreshArrestObjectif(Config.currentRMISSION.DefaultObjectif);
        RefreshArrestTimeleft(mytime, true);

        string aProfileString = string.Empty;
        // Maps the driver profile to its display label; a profile not listed here leaves the label
        // empty.
        switch (aiProfile)
        {
            case Config.ProfileType.Calm: aProfileString = "平静"; break;
            case Config.ProfileType.Quiet: aProfileString = "轻声"; break;
            case Config.ProfileType.Novice: aProfileString = "新手"; break;

            case Config.ProfileType.Excited: aProfileString = "激动"; break;
            case Config.ProfileType.Normal: aProfileString = "典型"; break;
            case Config.ProfileType.Drunk: aProfileString = "醉酒"; break;

            case Config.ProfileType.Violent: aProfileString = "暴力"; break;
            case Config.ProfileType.Armed: aProfileString = "武装"; break;
            case Config.ProfileType.Agressive: aProfileString = "进阶"; break;
        }
        RefreshArrestProfile(aProfileString);
        RefreshArrestProgress(0);
    }

    // Update is called once per frame
    void Update()
    {
        myParam2Point.calculParam(myPlayer.position, aiCar.transform.position, myPlayer.eulerAngles.y);

        if (Config.Step == 1 && !isFinnished)
        {
            mytime -= Time.deltaTime;
            // The limit is below one second rather than zero, and the value is then clamped to 0
            // for the display below.
            if (mytime < 1)
            {
                mytime = 0;
                // Set at once so the loss runs once and a later contact or the water check cannot
                // win the mission.
                isFinnished = true;
                missionFailed("你太 <color=orange>慢</color>了...");
            }
            RefreshArrestTimeleft(mytime, false);

            // This switch happens only while the car is still waiting, so it runs once. It also
            // forces the player's gyro on, which both outcome methods turn off again.
            if (aiCar.GetArrestStatus() == Config.ArrestStatusType.Wait)
            {
                // 基本距离.Basic Distance
                if (myParam2Point.distanceXZ < 90)
                {
                    Config.MyPlayer.myGyro.SetForceGyro(true);
                    aiCar.SetArrestStatus(Config.ArrestStatusType.Run);
                }
            }
        }


        // Turns the radar toward the negated bearing to the car, covering about three frame-times'
        // share of the remaining angle each frame; LerpAngle takes the short way across 0/360.
        RefreshArrestRadar(Mathf.LerpAngle(ArrestRadar.localEulerAngles.z, -myParam2Point.angleXZ, Time.deltaTime * 3));

    }


    /// <summary>
    /// Does not set isFinnished itself; the caller in Update sets it first.
    /// </summary>
    void missionFailed(string msg)
    {
        Config.failedExplication = msg;

        Config.myMissionManager.LostMission();

        MissionUI.SetActive(false);
        Config.MyPlayer.myGyro.SetForceGyro(false);

    }

    /// <summary>
    /// Also reached through Invoke from SetCarDamage and AIFailedWater, where isFinnished is
    /// already true.
    /// </summary>
    public void MissionOK()
    {
        isFinnished = true;

        Config.myMissionManager.WinMission();

        MissionUI.SetActive(false);
        Config.MyPlayer.myGyro.SetForceGyro(false);

    }

    /// <summary>
    /// Under 15 seconds the text blinks: t*1.5 is rounded and its parity picks red or white, so
    /// each colour lasts about 2/3 second. Example: t=9.6 gives 14.4, rounded to 14, even, so red;
    /// t=10 gives 15, odd, so white. forceWhite overrides this, as on the first draw.
    /// </summary>
    void RefreshArrestTimeleft(float t, bool forceWhite)
    {
        ArrestTimeleft.text = Utils.FormatSeconds(t);
        if (t <= 15)
        {
            if (Mathf.RoundToInt(t * 1.5f) % 2 == 0)
            {
                ArrestTimeleft.color = Color.red;
            }
            else
            {
                ArrestTimeleft.color = Color.white;
            }
        }
        if (forceWhite)
        {
            ArrestTimeleft.color = Color.white;
        }
    }

    void RefreshArrestObjectif(string m)
    {
        ArrestObjectif.text = m;
    }

    void RefreshArrestProfile(string m)
    {
        ArrestProfile.text = m;
    }

    void RefreshArrestRadar(float a)
    {
        ArrestRadar.localEulerAngles = new Vector3(0, 0, a);
    }

    void RefreshArrestProgress(float p)
    {
        // Keeps the fill within 0..1 even when the last call pushes CarDamage past NeedDamage.
        ArrestProgress.fillAmount = Mathf.Clamp01(p);
    }


    /// <summary>
    /// Adds damage scaled by frame time, 0.15 per second of calls. With NeedDamage at 0.9, calls
    /// every frame for 0.9/0.15 = 6 seconds fill the bar. Reaching it sets isFinnished at once and
    /// runs MissionOK 0.8 seconds later, so neither a second win nor a timeout can follow.
    /// </summary>
    public void SetCarDamage()//SMALL
    {

        if (!isFinnished)
        {
            CarDamage += Time.deltaTime * 0.15f;
            RefreshArrestProgress(CarDamage / NeedDamage);

            if (CarDamage >= NeedDamage)
            {
                RefreshArrestObjectif("干得好!");
                isFinnished = true;
                aiCar.ForceFinnishCrashed(false);
                Invoke("MissionOK", 0.8f);
            }

        }
    }

    /// <summary>
    /// Ends the mission as a win when the car is reported in water. It uses the same 0.8 second
    /// delay but tells the car it crashed.
    /// </summary>
    public void AIFailedWater()
    {
        if (!isFinnished)
        {
            isFinnished = true;

            aiCar.ForceFinnishCrashed(true);
            Invoke("MissionOK", 0.8f);
        }
    }



}
