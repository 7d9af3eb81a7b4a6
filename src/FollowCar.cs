/*
 * Tracks the horizontal gap between the player and an AI car during an escort mission, and fails
 * the mission when that gap grows too large. Start spawns the mission car and draws the first
 * state of the UI. Update then runs only while Config.Step is 1: each frame it recomputes the gap
 * on the XZ plane, refreshes the distance text and slider, and publishes the largest gap as the
 * score. When the AI car finishes or crashes, a win is scheduled 0.8 seconds later, and both
 * outcomes hide the escort UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowCar : MonoBehaviour {
	public
	Transform SpawnStart;
	private Transform myCar;
	public AICarController aiCar;

	private float distance = 0f;
	private Vector2 v2Heli;
	private Vector2 v2Car;
	private float maxDistance = 0f;

	private bool isFinnish;

	[Header("ESCORT")]	
	public GameObject EscortUI;
	public Text EscortDistance;
	public Text EscortObjectif;
	public RectTransform EscortClampIndicateur;
	public RectTransform EscortIndicateur;
	public float DistanceFailed = 60f;
	


	void Start () {

		Config.myMissionManager.SpawnCarMission (SpawnStart);

		isFinnish = false;
		distance = 0;
		maxDistance = 0;


		myCar = Config.MyPlayer.transform;

		v2Heli.x = myCar.position.x;
		v2Heli.y = myCar.position.z;
		v2Car.x = aiCar.transform.position.x;
		v2Car.y = aiCar.transform.position.z;

		distance = Mathf.Floor(Vector2.Distance (v2Heli, v2Car))/1.5f;

		RefreshEscortObjectif(Config.currentRMISSION.DefaultObjectif);
		RefreshEscortDistance (distance);
		RefreshEscortIndicateur (Mathf.Clamp01 (distance/DistanceFailed));
	}
	

	void Update () {

		if (isFinnish)
			return;
		if (Config.Step != 1)
			return;
		
		v2Heli.x = myCar.position.x;
		v2Heli.y = myCar.position.z;
		v2Car.x = aiCar.transform.position.x;
		v2Car.y = aiCar.transform.position.z;
		distance = Vector2.Distance (v2Heli, v2Car)/1.5f;

		float fDis = Mathf.Floor (distance);
		RefreshEscortIndicateur (Mathf.Clamp01 (distance/DistanceFailed));
		RefreshEscortDistance (fDis);

		// The too-far check comes before the finish check, so a frame in which the car finishes
		// while too far away ends in failure.
		if (fDis > DistanceFailed) {
			aiCar.ForceFinnish ();
			missionFailed ("你跑得太快了...");
			return;
		}
			
		if (aiCar.IsFinnished || aiCar.IsCrashed) {
			isFinnish = true;
			Invoke ("missionOK", 0.8f);
			return;
		}


		if (distance > maxDistance)
			maxDistance = distance;

		Config.currentScore = maxDistance;
		Config.winScore = distance.ToString ("F1");

	}




	void missionFailed(string msg){
		Config.failedExplication = msg;
		Config.myMissionManager.LostMission ();

		EscortUI.SetActive (false);
	}

	void missionOK(){
        // The delayed win only goes through if Step is still 1 when this call finally runs.
        if(Config.Step != 1)
		    return;

		Config.myMissionManager.WinMission ();

        EscortUI.SetActive (false);
	}


    //update escort ui
    public void RefreshEscortObjectif(string m){
		EscortObjectif.text = m;
	}

	public void RefreshEscortDistance (float d){
		// With the default DistanceFailed of 60, the text turns red above 42.
		if (d > DistanceFailed * 0.7f)
			EscortDistance.color = Color.red;
		else 
			EscortDistance.color = Color.white;
		EscortDistance.text = d.ToString ("F0") + "米";
	}

	public void RefreshEscortIndicateur(float v){
		Vector3 vv = EscortIndicateur.position;
		// A value of 0 puts the marker half a width right of the clamp's centre, 0.5 puts it on
		// the centre, and 1 puts it half a width left.
		vv.x = (EscortClampIndicateur.position.x - EscortClampIndicateur.rect.width *(v-0.5f));
		EscortIndicateur.position = vv;
	}
}
