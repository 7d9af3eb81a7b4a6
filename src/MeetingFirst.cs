using UnityEngine;

public class MeetingFirst : MonoBehaviour {

    public bool isOk = false;
    CarPhysics myCar;
    MeetingMain myMission;
	// Use this for initialization
	void Awake () {
        myCar = Config.MyPlayer.carPhysics;
        myMission = GameObject.Find("Mission").GetComponent<MeetingMain>();
	}

    void OnTriggerStay(Collider check)
    {
        //On check que la voiture soit bien dans la collision
        if (!isOk && check.gameObject.layer == 8 && myCar.Speed<5)
        {
            isOk = true;
            myMission.FistStepOk();
            GetComponent<AudioSource>().Play();
        }
    }
}
