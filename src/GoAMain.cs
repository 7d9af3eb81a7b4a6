/*
 * Runs a timed go-to-beacon mission. Each frame it measures the player's distance and bearing to
 * the beacon, counts down the time left while Config.Step is 1, and turns a radar needle toward
 * the beacon. Running out of time loses, and getting within EndDistance wins when EndWithDistance
 * is set. Both outcomes stop the alarm, hide the UI and release the gyro forced on in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoAMain : MonoBehaviour {

	public Transform Beacon;

	private Transform myPlayer;
	private float mytime;
	private bool isFinnished;
	public AudioSource audioAlarm;

	private Param2Point myParam2Point = new Param2Point ();

	[Header("GOA")]	
	public GameObject GoaUI;
	public Text GoaDistance;
	public Text GoaTimeleft;
	public Text GoaObjectif;
	public RectTransform GoaRadar;

	public bool EndWithDistance;
	public float EndDistance = 20f;

	void Awake(){
		myPlayer = Config.MyPlayer.transform;
	}

	void Start () {
		mytime = Config.currentRMISSION.Timeleft;
		isFinnished = false;

		myParam2Point.calculParam (myPlayer.position, this.Beacon.position, myPlayer.eulerAngles.y);

		RefreshGoaObjectif (Config.currentRMISSION.DefaultObjectif);
		RefreshGoaDistance (myParam2Point.distanceXZ/1.8f);
		RefreshGoaTimeleft (mytime, true);

        Config.MyPlayer.myGyro.SetForceGyro (true);
	}

	void Update () {
		myParam2Point.calculParam (myPlayer.position, this.Beacon.position, myPlayer.eulerAngles.y);
		RefreshGoaDistance (myParam2Point.distanceXZ/1.8f);

		if (Config.Step == 1 && !isFinnished) {
			mytime -= Time.deltaTime;
			// Failure triggers once less than one second remains, and the display is then set to
			// 0.
			if (mytime < 1.0f) {
				mytime = 0;
				missionFailed ("你太 <color=orange>慢</color>了...");
			}

			RefreshGoaTimeleft (mytime, false);

			if (EndWithDistance) {
				// This compares the raw XZ distance, not the value divided by 1.8 that the UI
				// shows.
				if (myParam2Point.distanceXZ < EndDistance) {
					MissionOK ();
				}
			}
		}

		// The needle eases toward the beacon angle instead of snapping to it, at a rate scaled by
		// frame time.
		RefreshGoaRadar(Mathf.LerpAngle(GoaRadar.localEulerAngles.z, -myParam2Point.angleXZ, Time.deltaTime * 3f));
	}

	void missionFailed(string msg){

		if (audioAlarm && audioAlarm.isPlaying)
			audioAlarm.Stop ();

		Config.failedExplication = msg;
		Config.myMissionManager.LostMission ();

		GoaUI.SetActive (false);

        Config.MyPlayer.myGyro.SetForceGyro(false);
    }

	public void MissionOK(){

		if (audioAlarm && audioAlarm.isPlaying)
			audioAlarm.Stop ();

		isFinnished = true;

		Config.myMissionManager.WinMission ();

		GoaUI.SetActive (false);

        Config.MyPlayer.myGyro.SetForceGyro(false);
    }

	//update goa ui
	private  void RefreshGoaDistance(float d){
		GoaDistance.text = d.ToString ("F0") + "m";
	}

	private  void RefreshGoaTimeleft(float t, bool forceWhite){
		GoaTimeleft.text = Utils.FormatSeconds (t);

		if (t <= 15) {
			// Under 15 seconds the colour flips with the parity of t × 1.5: t of 10 gives 15 and
			// shows white, while t of 9.5 gives 14 and shows red.
			if (Mathf.RoundToInt (t * 1.5f) % 2 == 0)
				GoaTimeleft.color = Color.red;
			else
				GoaTimeleft.color = Color.white;
		}
		if (forceWhite)
			GoaTimeleft.color = Color.white;
	}

	private void RefreshGoaObjectif(string m){
		GoaObjectif.text = m;
	}

	private void RefreshGoaRadar(float a){
		GoaRadar.localEulerAngles = new Vector3 (0f, 0f, a);
	}


}
