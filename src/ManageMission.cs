/*
 * Drives the mission flow by setting Config.Step and Config.MissionStep, toggling
 * Config.AllControl and showGUI, opening the loading, win, lost and missions panels and
 * repositioning the player. A mission starts with PreLaunchMission, whose delayed
 * LaunchLoadingMission opens the loading panel. onClickLaunchMission then spawns the mission
 * prefab and applies its traffic and speed settings through SetupMission. WinMission and
 * LostMission end it, and their click handlers call ClearMission and either respawn the car or run
 * RetryMission. lastPos and lastRot hold the car's pose from mission start so an abort can put it
 * back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageMission : MonoBehaviour {
	
	[Header("CONFIG")]
	public Transform[] allSpawnSpot;
	public GameObject NoFuelObj;

	private LoadingMissionGui myLoadingMissionGui;
	private WinGui myWinGui;
	private LostGui myLostGui;
	private MissionsGui myMissions;
	private Quaternion lastRot;
	private Vector3 lastPos;
	private MapGui myMap;
	private StarsMain starsMain;
	private CameraMove myCam;
	private GameObject TrafficCars;
	public Sprite[] Ranks;



	[Header("RANK")]
	public int PALIER_RANK=2000;
	public int NB_RANK = 12;
	public float COEF_LOST_RANK = 0.7f;
	
	[Header("DEBUG")]
	public bool DontSpawnCarPos;
	public bool DontSpawnMission;
	GameObject currentPrefabMission;
	AudioSource audioClic;
	float old_speed;


	void Awake(){

		Config.myMissionManager = this;

		audioClic = GameObject.Find ("ClicButton").GetComponent<AudioSource>();

		myMap = GameObject.Find ("MapButton").GetComponent<MapGui> ();

		myLoadingMissionGui = GameObject.Find ("LoadingMissionBox").GetComponent<LoadingMissionGui> ();
		myWinGui = GameObject.Find ("WinBox").GetComponent<WinGui> ();
		myLostGui = GameObject.Find ("LostBox").GetComponent<LostGui> ();
		myMissions = GameObject.Find ("MissionsBox").GetComponent<MissionsGui> ();
		starsMain = GameObject.Find ("MainStars").GetComponent<StarsMain> ();
		myCam = Camera.main.GetComponent<CameraMove> ();

		// The advert object is found while still active and then hidden; Find cannot locate it
		// once inactive.
		GameObject.Find("IASAdvertWinLost").SetActive (false);
	}


	void Start () {

		TrafficCars = GameObject.Find ("TrafficCarsContainer");

		if (!DontSpawnCarPos) {
			SpawnCar (null, false);
		}

		if (DontSpawnMission) {
			// The scene copy is hidden here and shown again by onClickLaunchMission.
			currentPrefabMission = GameObject.Find ("M" + Config.myPoliceDrift.DirectMission.PrefabID + "-prefab");
			currentPrefabMission.SetActive (false);
		}
	}

	public void PreLaunchMission(){
		// Drag is set to 0.5 so the car slows during the one-second wait before the loading panel.
		Config.MyPlayer.GetComponent<Rigidbody> ().drag = 0.5f;
		Config.AllControl.SetActive (false);
		Config.showGUI = false;
		Config.MissionStep = 1;
		Config.Step = 8;
		GetComponent<AudioSource> ().Play ();
		Config.MyPlayer.playerMove.Reset (false);
		Invoke ("LaunchLoadingMission", 1);

		// This pose is saved now and saved again in LaunchLoadingMission after the physics reset,
		// so the later value wins.
		lastRot = Config.MyPlayer.transform.rotation;
		lastPos = Config.MyPlayer.transform.position;
	}

	void LaunchLoadingMission(){
		Config.MyPlayer.carPhysics.ResetPhysics ();

		lastRot = Config.MyPlayer.transform.rotation;
		lastPos = Config.MyPlayer.transform.position;
		myLoadingMissionGui.showLoadingMission (true, 0);
	}
	public void onClickLaunchMission(){
		
		myLoadingMissionGui.showLoadingMission (false, 0);
		ActiveAllMissions (false);
		Config.Step = 5;
		Config.MissionStep = 2;
		Config.AllControl.SetActive (true);
		Config.showGUI = true;
		if (Config.currentRMISSION.PrefabID != 0 && !DontSpawnMission) {
			// PrefabID 0 means the mission has no prefab.
			GameObject missionObject = (GameObject) Instantiate(Resources.Load ("mission/M" + Config.currentRMISSION.PrefabID + "-prefab"));
			// Renamed to drop Unity's "(Clone)" suffix, so ClearMission can find it by the same
			// name.
			missionObject.name =  "M" + Config.currentRMISSION.PrefabID + "-prefab";

		}else if(DontSpawnMission){
			currentPrefabMission.SetActive (true);
		}
		// Applies traffic and speed for the mission; the matching SetupMission(false) in
		// ClearMission restores them.
		SetupMission (true);
		myMap.isActive = false;

	}


	public void onClickAbortMission(){
	
		// Step 8 means loading, before launch: CancelInvoke drops a pending LaunchLoadingMission
		// and the car returns to the saved pose. During a mission the current pose is saved first,
		// so the car stays where it is while its state resets. Otherwise it goes to the nearest
		// spawn.
		if (Config.Step == 8) {
			CancelInvoke ();
			SpawnCar (null, true);
			myLoadingMissionGui.showLoadingMission (false, 0);
			Config.myPoliceDrift.EndMission ();
		}else if (Config.MissionStep!=0) {
			
			lastRot = Config.MyPlayer.transform.rotation;
			lastPos = Config.MyPlayer.transform.position;
			SpawnCar (null, true);
			ClearMission ();
		}else{
			SpawnCar (null, false);
		}
	}

	void ClearMission(){
		SetupMission (false);
		if (Config.currentRMISSION.PrefabID != 0) {
			Destroy (GameObject.Find ("M" + Config.currentRMISSION.PrefabID + "-prefab"));
		}
		
		myMap.isActive = true;
		Config.myPoliceDrift.EndMission ();

		//>Gyro
		Config.MyPlayer.myGyro.SetForceGyro(false);

	}

	public void SpawnCar(Transform spawn, bool spawnLastPos){
		if (spawnLastPos) {
			Config.MyPlayer.transform.rotation = lastRot;
			Config.MyPlayer.transform.position = lastPos;
			// The camera height is set 10 units above the new position so it does not sweep from
			// the old height.
			myCam.currentHeight = lastPos.y+10;
		}else{
			if (spawn) {
				Config.MyPlayer.transform.rotation = spawn.rotation;
				Config.MyPlayer.transform.position = spawn.position;

				myCam.currentHeight = spawn.position.y+10;
			}else{

				// Picks the spawn spot nearest by Utils.DistanceFast. Spots 10000 or more away
				// never win, so the fallback is allSpawnSpot[0], which needs a non-empty array.
				float dis = 10000;
				Transform finalSpawn = allSpawnSpot [0];
				foreach (Transform allSP_ind in allSpawnSpot) {
					float i_dis = Utils.DistanceFast (Config.MyPlayer.transform.position, allSP_ind.position);
					if (i_dis < dis) {
						dis = i_dis;
						finalSpawn = allSP_ind;
					}
				}

				Config.MyPlayer.transform.rotation = finalSpawn.rotation;
				Config.MyPlayer.transform.position = finalSpawn.position;

				myCam.currentHeight = finalSpawn.position.y+10;
			}
		}

		// Spawning always returns to free driving: step 5, no mission, stars shown, controls on,
		// motion zeroed.
		Config.refreshObjectQualityTime = 999;
		Config.Step = 5;
		Config.MissionStep = 0;
		ActiveAllMissions (true);
		Config.MyPlayer.playerMove.Reset (false);
		Config.AllControl.SetActive (true);
		Config.showGUI = true;
		Config.MyPlayer.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		Config.MyPlayer.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
	}
	/// <summary>
	/// Moves the car for a mission without changing steps, GUI or stars.
	/// </summary>
	public void SpawnCarMission (Transform spawn) {
		Config.MyPlayer.transform.rotation = spawn.rotation;
		Config.MyPlayer.transform.position = spawn.position;
		myCam.currentHeight = spawn.position.y + 10;
		Config.refreshObjectQualityTime = 999;
	

		Config.MyPlayer.playerMove.Reset (false);

		Config.MyPlayer.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		Config.MyPlayer.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;


	}

	public void WinMission(){
		Config.Step = 9;
		Config.MissionStep = 3;
		myWinGui.showWin (true);
		Config.MyPlayer.playerMove.Reset (true);
		Config.AllControl.SetActive (false);
		Config.showGUI = false;
		Config.MyPlayer.GetComponent<Rigidbody> ().drag = 0.5f;
		if(AdManager.instance!=null){
			AdManager.instance.GameEnd ();
		}
	}

	public void onClickWinEndMission(){

		Config.MyPlayer.carPhysics.ResetPhysics ();
		myWinGui.showWin (false);
		ClearMission ();
		Config.Step = 5;
		Config.MissionStep = 0;
		ActiveAllMissions (true);
		Config.AllControl.SetActive (true);
		Config.showGUI = true;

		// A zero vector and the identity rotation mean "no forced pose". Each is applied once and
		// then cleared, with the camera raised 30 units.
		if (Config.ForcePositionCopter != Vector3.zero) {
			Config.MyPlayer.transform.position = Config.ForcePositionCopter;
			myCam.currentHeight = Config.MyPlayer.transform.position.y + 30;
			Config.ForcePositionCopter = Vector3.zero;
		}

		if (Config.ForceRotationCopter != Quaternion.identity) {
			Config.MyPlayer.transform.rotation = Config.ForceRotationCopter;
			Config.ForceRotationCopter = Quaternion.identity;
		}

		Config.refreshObjectQualityTime = 999;
		
	}


	public void LostMission(){
		Config.MyPlayer.GetComponent<Rigidbody> ().drag = 0.5f;
		// MissionStep is left as is, so onClickLostEndRetry can tell a failed mission from a
		// free-driving loss.
		Config.Step = 6;
		Config.AllControl.SetActive (false);
		Config.showGUI = false;
		Config.MyPlayer.playerMove.Reset (false);
		myLostGui.showLost (true);
		if(AdManager.instance!=null){
			AdManager.instance.GameEnd ();
		}

	}

	public void onClickLostEndRetry(){
		Config.MyPlayer.carPhysics.ResetPhysics ();
		myLostGui.showLost (false);
		if (Config.MissionStep != 0) {
			RetryMission ();
		} else {
			SpawnCar (null, false);
		}
	}
	public void onClickRetryingMission(){
		Config.AllControl.SetActive (false);Config.showGUI = false;
		Config.MyPlayer.carPhysics.ResetPhysics ();
		Config.MyPlayer.playerMove.Reset (false);
		RetryMission ();
	}

	public void onClickLostEndAbort(){
		Config.MyPlayer.carPhysics.ResetPhysics ();
		myLostGui.showLost (false);
		onClickAbortMission ();

	}

	public void onClickRetryMission(){
		Config.MyPlayer.carPhysics.ResetPhysics ();
		myWinGui.showWin (false);

		RetryMission ();
	}

	void RetryMission(){
		// ClearMission restores speed and traffic and destroys the prefab before the mission is
		// reset. It goes straight to LaunchLoadingMission without the one-second delay, which
		// stores the current pose as the new lastPos.
		ClearMission ();
		Config.myPoliceDrift.RetryMission ();
		Config.MissionStep = 1;
		Config.Step = 8;
		LaunchLoadingMission ();
	}

	public void LoadingRefuel(){
		Config.AllControl.SetActive (false);
		Config.showGUI = false;
		Config.Step = 10;
		Config.MyPlayer.playerMove.Reset (false);
		Config.AllControl.SetActive (false);

		Config.MyPlayer.GetComponent<Rigidbody> ().drag = 0.5f;

		// Spawns the no-fuel object and opens the refuel panel (mode 1) after 1.8 s;
		// onClickLoadingRefuelEnd returns to free driving.
		Instantiate (NoFuelObj);

		Invoke ("LoadingFuelStart", 1.8f);

	}
	void LoadingFuelStart(){
		myLoadingMissionGui.showLoadingMission (true, 1);
	}
	public void onClickLoadingRefuelEnd(){

		myLoadingMissionGui.showLoadingMission (false, 1);
		Config.Step = 5;
		Config.MissionStep = 0;
		Config.AllControl.SetActive (true);
		Config.showGUI = true;

	}

	public void onClickMissionsShow(){
		audioClic.Play ();
		// The missions list pauses driving as step 11 without touching showGUI; hiding it returns
		// to step 5.
		Config.Step = 11;
		Config.AllControl.SetActive (false);
		myMissions.showMissions (true);
	}


	public void onClickMissionsHide(){
		audioClic.Play ();
		Config.Step = 5;
		Config.AllControl.SetActive (true);
		myMissions.showMissions (false);
	}

	void ActiveAllMissions(bool yes){
		starsMain.ActiveAllStars (yes);
	}

	void SetupMission(bool setup){
		if (setup) {

			// The current max speed is saved before any override. SetupMission(false) puts it back
			// only when the mission set a speed, so a setup(true) must come first or old_speed is
			// still 0. Traffic follows the mission flag and is turned back on afterwards.
			old_speed = Config.MyPlayer.carPhysics.GetMaxspeed ();
			TrafficCars.SetActive (Config.currentRMISSION.Traffic);
			if (Config.currentRMISSION.Speed != 0) {
				Config.MyPlayer.carPhysics.SetMaxspeed (Config.currentRMISSION.Speed);
			}
		} else {
			if (Config.currentRMISSION.Speed != 0) {
				Config.MyPlayer.carPhysics.SetMaxspeed (old_speed);
			}

			TrafficCars.SetActive (true);
		}
	}
}
