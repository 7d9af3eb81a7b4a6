/*
 * Toggles every object in allActive when the player's distance crosses
 * Config.ObjectDistance*DistanceMult, acting only when the state changes and while
 * Config.refreshObjectQuality is set. With ObjectDistance 200 and DistanceMult 1.5 the cutoff is
 * 300, and a distance of exactly 300 counts as out of range.
 */
using UnityEngine;

public class ManageObjectDetail : MonoBehaviour {

	Transform player, thisTransform;
	bool isActive;

	public GameObject[] allActive;

	public float DistanceMult = 1;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		player = GameObject.Find ("Player").transform;
	
		// Assumes the objects start active; the first far frame turns them off.
		isActive = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!Config.refreshObjectQuality)
			return;

		float dist = Utils.DistanceFast (player.position, thisTransform.position);
		if (!isActive && dist < Config.ObjectDistance*DistanceMult) {
			isActive = true;
			ActiveAll (true);
		}else if (isActive && dist >= Config.ObjectDistance*DistanceMult) {
			isActive = false;
			ActiveAll (false);
		}
	}

	void ActiveAll(bool yes){
		foreach (GameObject obj in allActive) {
			obj.SetActive (yes);
		}
	}

}
