/*
 * Runs a container-unloading mission. It first plays a camera intro with player controls off, then
 * tallies containers delivered by DockerBend triggers and stars collected by DockerBstar triggers.
 * Slow-mode zones post instructions and start a once-per-second progress text. When every
 * CanMagnet under "AllMagnet" is delivered, missionPREOK sets isFinnished and points the beacon at
 * "EndMission", and MissionOK later turns the counters into a star rating. The counters live in
 * the static Config, so any other script reading Config sees them too.
 */
using UnityEngine;

public class DockerBoat : MonoBehaviour {


    Write myWrite;
    bool isFinnished = false;
    public AudioSource audioOk;
    CanMagnet[] allChildren;
    public Aimant myAimant;
    CameraMove myCameraMove;

    public Transform CameraFirstPos;
    public bool StepIntro = true;
    public bool SlowMode = false;
    float count = 0;
    Clignote myWarn;
    public GameObject slowModeGrab;
    public GameObject slowModeDrop;

    // Use this for initialization
    void Awake()
    {
        // The number of CanMagnet children is the delivery goal. The intro camera aims at
        // allChildren[0], so at least one is needed.
        allChildren = GameObject.Find("AllMagnet").GetComponentsInChildren<CanMagnet>();
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
        myWarn = (Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));
        isFinnished = false;
        PlayerMoveCopter2 myPlayer = (PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
        // Hands this mission to the player so the player script can call back into it.
        myPlayer.myDockerBoat = this;
    }

    void Start()
    {
        // Resets the shared counters: currentScore counts stars, currentScore2 counts delivered
        // containers, and currentScore3 decides the three-star case in MissionOK.
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
        Config.currentScore3 = 0;
        myWrite.ecrireTopLeft("上船", 0, true);
        myWrite.InstructionMsg("帮助卸货：将所有集装箱运输至平台", 0, 0.5f);
        StartCameraIntro();
    }

    void writeFire()
    {
        myWrite.ecrireTopLeft("卸下的集装箱 : " + Config.currentScore2.ToString() + " / " + allChildren.Length.ToString(), 0, true);
    }

    void StartCameraIntro()
    {
        myCameraMove.DecrocheAndGo(CameraFirstPos.position, allChildren[0].transform.position + Vector3.up * 2, CameraFirstPos.right);

        Config.AllControl.SetActive(false);
    }

    void Update()
    {
        // Step 5 is turned back into step 1 on the next frame.
        if (Config.Step == 5)
        {
            Config.Step = 1;
        }

        // In steps 2 and 6, CancelInvoke stops the repeating writeFire, and the intro logic is
        // skipped.
        if (Config.Step == 2 || Config.Step == 6)
        {
            CancelInvoke();
            return;
        }


        if (StepIntro)
        {
            count += Time.deltaTime;
            // Clicks in the first 2 seconds are ignored. After that, a click or passing 12 seconds
            // ends the intro, releases the camera and turns the controls back on.
            if (count > 2)
            {
                if (Input.GetMouseButtonDown(0) || count > 12)
                {
                    StepIntro = false;
                    myWrite.InstructionEnd();

                    myCameraMove.StopDecroche(true);
                    Config.AllControl.SetActive(true);
                }
            }
        }

    }

    public void missionPREOK()
    {
        isFinnished = true;
        CancelInvoke();
        myWrite.ecrireTopLeft("干得好！降落在垫板上", 2, true);
        myWrite.changeBeacon(GameObject.Find("EndMission").transform);
        myWarn.setWarning(true);
    }
    public void MissionOK()
    {
        // Three stars need currentScore3 at zero. Otherwise, collecting at least star2 stars gives
        // two, and fewer gives one.
        if(Config.currentScore3==0)
        {
            Config.winNbStar=3;
        }
        else if(Config.currentScore>=Config.currentMISSION.star2)
        {
            Config.winNbStar=2;
        }
        else
        {
            Config.winNbStar=1;
        }
        Config.winScore=Config.currentScore.ToString();
    }
    public void getStar()
    {
        GetComponent<AudioSource>().Play();
        Config.currentScore++;
    }
    public void SecondBT()
    {
        myAimant.DettachObj();
    }
	
	

    public void EnterSlowMode(int id)
    {
        if (isFinnished)
        {
            return;
        }
        if (id == 0)
        {
            myWrite.InstructionMsg("用磁铁抓住容器.", 6, 0.3f);
            // writeFire refreshes the delivery count every second from now on, until missionPREOK
            // or step 2 or 6 cancels it.
            InvokeRepeating("writeFire", 0, 1);
            slowModeGrab.SetActive(false);
        }
        else
        {
            myWrite.InstructionMsg("将容器放在平台上.", 6, 0.3f);
            slowModeDrop.SetActive(false);
        }
    }

    public void ExitSlowMode()
    {
    }

    public void OneMoreTrash()
    {
        if (isFinnished)
        {
            return;
        }
        myAimant.DettachObj();
        audioOk.Play();
        Config.currentScore2++;
        // With 5 containers, the fifth delivery calls missionPREOK. Its isFinnished flag then
        // makes later deliveries and slow-mode entries return early.
        if (Config.currentScore2 >= allChildren.Length)
        {
            missionPREOK();
        }


    }
}
