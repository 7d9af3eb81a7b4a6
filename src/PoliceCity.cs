/*
 * Runs the police mission offers. Awake collects the missions under this object and registers the
 * component in Config, then Update counts down TimeBeforeMission and calls LaunchInstruction. That
 * call picks a mission, fills it in through InitMission and shows the offer with a time limit to
 * accept. Accepting, refusing or letting the timer run out closes the offer and sets the countdown
 * for the next one. Arrest missions also pick a suspect traffic car, show beacons over it and
 * pause or resume all traffic. The current mission is shared with other code through
 * Config.currentRMISSION, so it must be set before accept, refuse or end is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoliceCity : MonoBehaviour {

	[HeaderAttribute ("CONFIG")]
	public CanvasMission myMissionUI;
	public AudioSource InstructionBegin;
	public AudioSource InstructionEnd;
	/// <summary>
	/// Mission IDs offered in this order outside debug mode; ChoosePredefinedMission walks it
	/// through an index saved in PlayerPrefs and wraps back to the start.
	/// </summary>
	public int[] MissionOrderID;

	[HeaderAttribute ("REALTIME")]
	public float TimeBeforeMission=0;

	[HeaderAttribute ("DEBUG")]
	public bool IsDebug;
	public OneRMission DirectMission;
	public bool DirectWin;
	public bool DirectLose;

	[HeaderAttribute ("MISSION ARREST")]
	public string[] ArrestCause;
	public float TimeBeforeMissionAfterCompletion=20f;
	public float TimeBeforeMissionAfterDecline=10f;
	public float TimeBeforeMissionAwake=10f;


	public TSTrafficSpawner myFTS;
	public ArrestBeacon myArrestBeacon;
	public Material[] matArrestBeacon;
	/// <summary>
	/// Seconds left to answer the open offer; it is positive only while an offer is shown, and
	/// reaching zero counts as a refusal.
	/// </summary>
	float TimeToAccept=0;
	MapGui myMap;
	OneTypeMission[] allTypeMission;

	public OneRMission[] allMissions;
	int nbmission;

	/// <summary>
	/// Suspect chosen by ArrestMissionInit, kept so that RetryMission and DelayShowArrestBeacon can
	/// reach it again.
	/// </summary>
	TSSimpleCar currentArrestCar;

	void Awake () {
		// Other code reaches this component through Config; EndMission itself calls PauseTraffic
		// through this reference.
		Config.myPoliceDrift = this;
		allTypeMission = gameObject.GetComponentsInChildren<OneTypeMission>();
		allMissions = gameObject.GetComponentsInChildren<OneRMission>();
		myMap = GameObject.Find ("MapButton").GetComponent<MapGui>();
		TimeBeforeMission = TimeBeforeMissionAwake;
	}

	void Start () {
		if (IsDebug) {
			// In debug mode the DirectMission is offered at once, and a forced win or loss can
			// follow 0.8 seconds later.
			LaunchInstruction (-1);
			if(DirectWin){
				Invoke ("ShowDirectWin",0.8f);
			}
			if(DirectLose){
				Invoke ("ShowDirectLose",0.8f);
			}
		}
		myMissionUI.RefreshTotalCoin ();
	}

	void Update () {
		if (TimeToAccept > 0) {
			TimeToAccept -= Time.deltaTime;
			myMissionUI.RefreshTimeAccept (TimeToAccept);
			if (TimeToAccept <= 0) {
				// An offer that times out goes through the same path as pressing refuse.
				OnClickRefuseMission();
			}
		}
		// Outside debug mode, the countdown advances only while no mission step is running and
		// Config.Step is 1 or 5; otherwise it holds its value rather than resetting.
		if (!IsDebug && Config.MissionStep==0 && (Config.Step==1 || Config.Step==5)) {
			if (TimeBeforeMission > 0){
				TimeBeforeMission -= Time.deltaTime;
				if(TimeBeforeMission<=0){
					LaunchInstruction(-1);
				}
			}
		}
	}

	void ShowDirectWin(){
		TimeToAccept = 0;
		EndInstruction ();
		Config.myMissionManager.WinMission();
	}

	void ShowDirectLose(){
		TimeToAccept = 0;
		EndInstruction ();
		Config.failedExplication = "DEBUG";
		Config.myMissionManager.LostMission();
	}

	/// <summary>
	/// In debug mode, id -1 selects DirectMission and any other id is looked up in allMissions;
	/// outside debug mode the id is ignored and the predefined order is used.
	/// </summary>
	void LaunchInstruction(int id){
		if (IsDebug) {
			if(id==-1){
				Config.currentRMISSION = DirectMission;
			}else{
				Config.currentRMISSION = GetMissionFromID(id);
			}
		} else {
			Config.currentRMISSION = ChoosePredefinedMission();
		}
		// Only an arrest mission with no eligible traffic car fails here; the offer is dropped and
		// retried 4 seconds later.
		if (!InitMission (Config.currentRMISSION)) {
			TimeBeforeMission = 4;
			Config.currentRMISSION = null;
			return;
		}
		myMap.isActive = false;
		// The player gets 17 seconds to accept before Update refuses the offer.
		TimeToAccept = 17;
		myMissionUI.LaunchInstruction (false);
		InstructionBegin.Play ();
	}


	void EndInstruction(){
		myMap.isActive = true;
		myMissionUI.EndInstruction ();
		if (InstructionBegin.isPlaying) {
			InstructionBegin.Stop();
		}
	}

	public void OnClickAcceptMission(){
		// Zeroing the timer first stops Update from refusing an offer that has already been
		// accepted.
		TimeToAccept = 0;
		Instantiate (Resources.Load ("Fade"));
		Config.myMissionManager.PreLaunchMission ();
		EndInstruction ();
		myMissionUI.ShowDialog (-1);
		if (Config.currentRMISSION.Type == Config.MissionType.Arrest){
			// Every traffic car is paused, which includes the suspect that was set waiting when
			// the mission was initialised.
			PauseTraffic(true,false);
		}
		TimeBeforeMission = Utils.nbRandom (8)+35;
	}

	public void OnClickRefuseMission(){
		TimeToAccept = 0;
		EndInstruction ();
		InstructionEnd.Play ();
		// The suspect car is released and its beacons hidden before the current mission is
		// cleared, because ArrestMissionEnd reads the car through Config.currentRMISSION.
		if (Config.currentRMISSION.Type == Config.MissionType.Arrest){
			ArrestMissionEnd();
		}
		Config.currentRMISSION = null;
		TimeBeforeMission = TimeBeforeMissionAfterDecline;
	}

	public void EndMission(){
		// Traffic is resumed and the suspect released before dialog 0 is shown; the current
		// mission must still be set.
		if(Config.currentRMISSION.Type == Config.MissionType.Arrest){
			Config.myPoliceDrift.PauseTraffic(false,false);
			ArrestMissionEnd();
		}
		myMissionUI.ShowDialog (0);
	}

	/// <summary>
	/// A retried mission starts as an accepted one: no dialog, and an arrest's suspect car waits
	/// again with its beacons shown while the traffic is paused.
	/// </summary>
	public void RetryMission(){
		myMissionUI.ShowDialog (-1);
		if(Config.currentRMISSION.Type == Config.MissionType.Arrest){
			PauseTraffic(true,false);
			currentArrestCar.SetArrestStatus(Config.ArrestStatusType.Wait);
			DelayShowArrestBeacon ();
		}
	}

	/// <summary>
	/// Weighted pick over the cumulative Frequence values. With frequencies 50, 30 and 20, a roll
	/// of 65 misses the first type (65 is not below 50) and matches the second (65 is below 80). A
	/// roll beyond the total falls back to the first type. A sub-mission is then chosen uniformly.
	/// </summary>
	OneRMission ChooseRandomMission(){
		OneTypeMission TypeChosen=null;
		int nb = Random.Range(0,100);
		int freq =0;
		foreach(OneTypeMission ot in allTypeMission){
			if(nb<freq+ot.Frequence){
				TypeChosen = ot;
				break;
			}
			freq +=ot.Frequence;
		}
		if(TypeChosen==null){
			Debug.Log("Error finding type misison -> Launch default type mission");
			TypeChosen = allTypeMission[0];
		}
		nb = Random.Range(0,TypeChosen.allSubMission.Length);
		return TypeChosen.allSubMission[nb];
	}


	OneRMission ChoosePredefinedMission(){
		// Example: with three IDs and a stored index of 3, the index wraps to 0 and 1 is saved for
		// the next call.
		int currentmission = PlayerPrefs.GetInt ("currentmission");
		if(currentmission>= MissionOrderID.Length){
			currentmission = 0;
		}
		PlayerPrefs.SetInt ("currentmission",currentmission+1);
		PlayerPrefs.Save ();
		return GetMissionFromID (MissionOrderID[currentmission]);
	}

	/// <summary>
	/// Linear search by ID; an unknown ID is logged and falls back to the first mission found.
	/// </summary>
	OneRMission GetMissionFromID(int id){
		foreach(OneRMission orm in allMissions){
			if(orm.ID == id){
				return orm;
			}
		}
		Debug.Log ("Error, no mission ID");
		return allMissions [0];
	}

	/// <summary>
	/// Sets the reward, the time text and other per-type data on the chosen mission. Returns false
	/// only when an arrest mission finds no suspect car.
	/// </summary>
	bool InitMission(OneRMission currentMission){
		if(currentMission.Type == Config.MissionType.Arrest){
			int rp = Random.Range(0,System.Enum.GetNames(typeof(Config.ProfileType)).Length);
			// The same cause index picks the message text here and the beacon material in
			// ArrestMissionInit, so matArrestBeacon needs at least as many entries as ArrestCause.
			int rc = Random.Range(0,ArrestCause.Length );
			currentMission.ArrestProfile = (Config.ProfileType)rp;
			string ArrestProfileString = string.Empty;
			switch (currentMission.ArrestProfile){
			case Config.ProfileType.Quiet : ArrestProfileString = "轻声";break;
			case Config.ProfileType.Violent : ArrestProfileString = "暴力";break;
			case Config.ProfileType.Drunk : ArrestProfileString = "醉酒";break;
			case Config.ProfileType.Calm : ArrestProfileString = "平静";break;
			case Config.ProfileType.Agressive : ArrestProfileString = "进阶";break;
			case Config.ProfileType.Novice : ArrestProfileString = "新手";break;
			case Config.ProfileType.Excited : ArrestProfileString = "激动";break;
			case Config.ProfileType.Normal : ArrestProfileString = "典型";break;
			case Config.ProfileType.Armed : ArrestProfileString = "武装";break;
			}
			currentMission.Message911 = "案子 : " + ArrestCause[rc] + "\n概述 : " + ArrestProfileString;
			// The reward has three tiers by profile: 800 for calm, novice and quiet; 900 for
			// excited, normal and drunk; 1000 for any other profile.
			if(currentMission.ArrestProfile == Config.ProfileType.Calm || currentMission.ArrestProfile == Config.ProfileType.Novice || currentMission.ArrestProfile == Config.ProfileType.Quiet){
				currentMission.EarnCoin = 800;
			}else if( currentMission.ArrestProfile == Config.ProfileType.Excited || currentMission.ArrestProfile == Config.ProfileType.Normal || currentMission.ArrestProfile == Config.ProfileType.Drunk){
				currentMission.EarnCoin = 900;
			}else{
				currentMission.EarnCoin = 1000;
			}
			currentMission.SecondObjectif = "时间限制 : <color=orange>"+Utils.FormatSeconds(currentMission.Timeleft) +"</color>";
			currentMission.ArrestCar = ArrestMissionInit (rc);
			if(currentMission.ArrestCar ==null){
				return false;
			}
		}else if(currentMission.Type == Config.MissionType.GoA){
			currentMission.EarnCoin = currentMission.DefaultCoin;
			float distance = Vector3.Distance(Config.MyPlayer.transform.position,currentMission.transform.position);
			// The time allowed grows with distance to the target. At 3500 units it is 3500/1750*60
			// + 14 = 134 s. At 100 units it is about 17.4 s, which the clamp raises to the 20 s
			// floor; the ceiling is 240 s.
			currentMission.Timeleft = Mathf.Clamp((distance/1750f)*60f+14,20,240);
			currentMission.SecondObjectif = "时间限制 : <color=orange>"+Utils.FormatSeconds(currentMission.Timeleft) +"</color>";
		}else if(currentMission.Type == Config.MissionType.Checkpoint){
			currentMission.EarnCoin = currentMission.DefaultCoin;
		}else if(currentMission.Type == Config.MissionType.ReachSpeed){
			currentMission.EarnCoin = currentMission.DefaultCoin;
			currentMission.SecondObjectif = "时间限制 : <color=orange>"+Utils.FormatSeconds(currentMission.Timeleft) +"</color>";
		}else if(currentMission.Type == Config.MissionType.Escort){
			currentMission.EarnCoin = currentMission.DefaultCoin;
		}
		return true;
	}
	
	/// <summary>
	/// Debug panel: the two buttons step the mission ID, GO offers it, and Reset deletes all
	/// PlayerPrefs, including the saved mission order index.
	/// </summary>
	void OnGUI(){
		if (!IsDebug) {
			return;
		}
		GUI.depth = 2;
		GUI.skin = Config.guiskin;
		float w = Screen.width*0.10f;
		if(GUI.Button(new Rect(Screen.width/3f,0,w,w*0.3f),"--")){
			nbmission--;
		}
		if(GUI.Button(new Rect(Screen.width/3f+w*1.1f,0,w,w*0.3f),"++")){
			nbmission++;
		}
		GUI.Label(new Rect(Screen.width/3f+w*2.2f,0,w,w*0.3f),nbmission.ToString(),"GameLabelMission");
		if(GUI.Button(new Rect(Screen.width/3f+w*3f,0,w,w*0.3f),"GO")){
			LaunchInstruction(nbmission);
		}
		if(GUI.Button(new Rect(Screen.width/3f+w*4.2f,0,w,w*0.3f),"Reset")){
			PlayerPrefs.DeleteAll();
		}
	}

	/// <summary>
	/// Scans all traffic cars, starting from a random offset, for one that can be arrested and is
	/// active. It takes a car at once if the car lies within 50° of the player's heading, is more
	/// than 25 units away and faces within 100° of the player's direction. Otherwise it keeps the
	/// smallest-angle car facing within 100°. The first eligible car is the fallback if none of
	/// them pass these checks.
	/// </summary>
	TSSimpleCar ArrestMissionInit(int cause){

		Param2Point P2P = new Param2Point ();
		int random = Random.Range (0,myFTS.trafficCars.Length);
		currentArrestCar = null;
		// The smallest angle found so far. Starting at 180 lets any angle qualify.
		float minAngle = 180;
		for(int i=0;i<myFTS.trafficCars.Length;i++){
			int it= i+random;
			// Wraps the index: with 10 cars and an offset of 7, step 5 gives 12, which becomes 2.
			if(it>=myFTS.trafficCars.Length){
				it = it-myFTS.trafficCars.Length;
			}
			if(myFTS.trafficCars[it].mySimpleCar.CanBeArrested && myFTS.trafficCars[it].gameObject.activeSelf){
				if(currentArrestCar ==null){
					currentArrestCar = myFTS.trafficCars[it].mySimpleCar;
				}
				P2P.calculParam (Config.MyPlayer.transform.position,myFTS.trafficCars[it].transform.position,Config.MyPlayer.transform.eulerAngles.y);
				float anglePlayerCar = Mathf.Abs(P2P.angleXZ);
				float angleCar = Mathf.DeltaAngle(Config.MyPlayer.transform.eulerAngles.y,myFTS.trafficCars[it].transform.eulerAngles.y);
				if(anglePlayerCar<50 && P2P.distanceXZ>25 && Mathf.Abs(angleCar)<100){
					currentArrestCar = myFTS.trafficCars[it].mySimpleCar;
					break;
				}else if(anglePlayerCar<minAngle && Mathf.Abs(angleCar)<100){
					minAngle = anglePlayerCar;
					currentArrestCar = myFTS.trafficCars[it].mySimpleCar;
				}
			}
		}
		if(currentArrestCar == null){
			Debug.Log("Error, no arrest car founded");
			return null;
		}

		// The car waits, the player's beacon is aimed at it, and both beacons are switched on at
		// the end.
		currentArrestCar.SetArrestStatus(Config.ArrestStatusType.Wait);
		myArrestBeacon.InitSetTarget (currentArrestCar.ArrestBeacon.transform);
		myArrestBeacon.gameObject.SetActive (false);

		currentArrestCar.ArrestBeaconRenderer.material = matArrestBeacon[cause];
		DelayShowArrestBeacon ();
		return currentArrestCar;
	}

	void DelayShowArrestBeacon(){
		myArrestBeacon.gameObject.SetActive (true);
		currentArrestCar.ArrestBeacon.SetActive(true);
	}

	public void ArrestMissionEnd(){
		// CancelInvoke drops every pending Invoke on this component, including the debug win and
		// loss calls.
		CancelInvoke ();
		Config.currentRMISSION.ArrestCar.SetArrestStatus (Config.ArrestStatusType.None);
		myArrestBeacon.gameObject.SetActive (false);
		Config.currentRMISSION.ArrestCar.ArrestBeacon.SetActive (false);
	}

	/// <summary>
	/// Applies to every traffic car, with setSpeedInit passed through unchanged.
	/// </summary>
	public void PauseTraffic(bool yes,bool setSpeedInit){
		for(int i=0;i<myFTS.trafficCars.Length;i++){
			myFTS.trafficCars[i].mySimpleCar.SetPause(yes,setSpeedInit);
		}

	}
}
