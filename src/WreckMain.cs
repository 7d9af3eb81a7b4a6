/*
 * Runs a helicopter magnet mission. Awake finds scene objects by name and registers with the
 * player's PlayerMoveCopter2. Start resets the scores and begins a camera intro, which Update
 * ends. Grabbing a car moves the beacon to the drop site, and slow zones lower FORWARD_MAXSPEED.
 * Once every CanMagnet under AllMagnet is dropped, missionPREOK points the player to EndMission.
 * MissionOK turns collected stars into a 1 to 3 star rating.
 */
using UnityEngine;

public class WreckMain : MonoBehaviour
{
	public bool StepIntro = true;
	
	private Write myWrite;
	/// <summary>
	/// Once this is set, EnterSlowMode, ExitSlowMode and OneMoreTrash do nothing.
	/// </summary>
	private bool isFinnished;
	public AudioSource audioOk;
	
	private CanMagnet[] allChildren;
	
	public Aimant myAimant;

	public GameObject myBeacon;
	public Transform beaconPos2;
	/// <summary>
	/// Stays true until the first AttachCar, so the beacon move and the messages happen only once.
	/// </summary>
	private bool onceGrab = true;

	public GameObject SlowModeGrab;

	private CameraMove myCameraMove;
	public Transform CameraFirstPos;
	public Transform ForcePosHeli;

	public bool SlowMode;
	private float initSpeedHeli;
	private HelicopterController myHeli;
	private float count;
	private Clignote myWarn;
	
	void Awake()
	{
		allChildren = GameObject.Find ("AllMagnet").GetComponentsInChildren<CanMagnet>();
		
		myWrite = (Write)GameObject.Find ("Main Camera").GetComponent(typeof(Write));

		myCameraMove = (CameraMove)GameObject.Find ("Main Camera").GetComponent(typeof(CameraMove));

		myHeli = GameObject.Find ("Player").GetComponent<HelicopterController>();
		myWarn = (Clignote)GameObject.Find ("EndMission").GetComponent(typeof(Clignote));
		
		isFinnished = false;
		
		PlayerMoveCopter2 tempCopter = (PlayerMoveCopter2)GameObject.Find ("Player").GetComponent(typeof(PlayerMoveCopter2));
		tempCopter.myWreckMain = this;
	}
	void Start ()
	{
		// Read in Start, after every Awake, so the helicopter's normal speed is stored before any
		// slow zone changes it.
		initSpeedHeli = myHeli.FORWARD_MAXSPEED;
		
		Config.winScore = "0";
		Config.currentScore = 0;
		Config.currentScore2 = 0;
		
		myWrite.ecrireTopLeft("去沉船处", 0, true);
		
		myWrite.InstructionMsg("帮助清理森林：将沉船运到沉船场。", 0, 0.5f);

		StartCameraIntro();
	}

	void StartCameraIntro()
	{
		// Needs at least one CanMagnet under AllMagnet. The camera looks 2 units above the first
		// one.
		myCameraMove.DecrocheAndGo(CameraFirstPos.position, allChildren[0].transform.position + Vector3.up * 2f, CameraFirstPos.right);
		
		Config.AllControl.SetActive(false);
		myBeacon.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Config.Step == 5) {
			Config.Step = 1;
		}
		
		// CAMERA INTRO STEP
		if (StepIntro) {
			count += Time.deltaTime;
			if (count > 2.0f) {
				// Clicks are ignored for the first 2 s, and after 12 s the intro ends by itself.
				if (Input.GetMouseButtonDown(0) || count > 12.0f) {
					StepIntro = false;
					myWrite.InstructionEnd();
					myCameraMove.StopDecroche(true);
					Config.AllControl.SetActive(true);
					myBeacon.SetActive(true);
				}
			}
		}
	}

	public void missionPREOK()
	{
		// Ends a slow zone first: once finished, the zones no longer change the speed.
		ExitSlowMode();
		isFinnished = true;
		myWrite.ecrireTopLeft("干得好降落在垫板上", 2, true);
		
		myBeacon.SetActive(false);
		myWrite.changeBeacon(GameObject.Find("EndMission").transform);
		
		myWarn.setWarning(true);
	}
	
	public void MissionOK()
	{
		// Uses the stars from getStar. With star2 at 3 and star3 at 5, collecting 4 stars gives a
		// rating of 2.
		if (Config.currentScore >= Config.currentMISSION.star3) {
			Config.winNbStar = 3;
		} else if (Config.currentScore >= Config.currentMISSION.star2) {
			Config.winNbStar = 2;
		} else {
			Config.winNbStar = 1;
		}
		Config.winScore = Config.currentScore.ToString();
		
		Config.ForcePositionCopter = ForcePosHeli.position;
		Config.ForceRotationCopter = ForcePosHeli.rotation;
	}
	
	public void getStar()
	{
		GetComponent<AudioSource>().Play();
		Config.currentScore ++;
	}
	
	public void SecondBT()
	{
		myAimant.DettachObj();
	}
	
	public void EnterSlowMode(int id)
	{
		if (isFinnished) return;
		if (!SlowMode) {
			SlowMode = true;
			myHeli.FORWARD_MAXSPEED = 15f;
			myHeli.ChangeAllMaxspeed();
			if (id == 0) {
				myWrite.InstructionMsg("用你的磁铁抓住那辆旧车.", 6, 0.3f);
			} else {
				myWrite.InstructionMsg("把那辆旧车扔到站台上。", 6, 0.3f);
			}
		}
	}
	
	public void ExitSlowMode()
	{
		if (isFinnished) return;
		if (SlowMode) {
			SlowMode = false;
			myHeli.FORWARD_MAXSPEED = initSpeedHeli;
			myHeli.ChangeAllMaxspeed();
		}
	}
	
	public void AttachCar()
	{
		if (onceGrab) {
			myWrite.InstructionMsg("太好了，现在去失事现场.", 6, 0.3f);
			myWrite.ecrireTopLeft("到失事现场去", 0, true);
			myBeacon.transform.position = beaconPos2.position;
			myWrite.changeBeacon(myBeacon.transform);
			onceGrab = false;
			
			SlowModeGrab.SetActive(false);
			ExitSlowMode();
		}
	}
	
	public void OneMoreTrash()
	{
		if (isFinnished) return;
		myAimant.DettachObj();
		audioOk.Play();
		Config.currentScore2 ++;
		// Drops are counted against the total found in Awake, so the mission ends once all of them
		// are delivered.
		if (Config.currentScore2 >= allChildren.Length) {
			missionPREOK();
		}
	}
}
