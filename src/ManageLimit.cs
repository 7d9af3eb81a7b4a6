/*
 * Enables thisGameobject only while the player is over 1250 units from the origin on x or z. It
 * switches only when that state changes and only while Config.refreshObjectQuality is set.
 * isActive starts true, so the object is disabled on the first checked frame inside the limit.
 */
using UnityEngine;

public class ManageLimit : MonoBehaviour {

	Transform player;
	bool isActive;

	public GameObject thisGameobject;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").transform;


		isActive = true;
	}
	
	// Update is called once per frame
	void Update () {

		if(!Config.refreshObjectQuality)
			return;
		
		bool beyondLimit = (Mathf.Abs(player.position.x) > 1250 || Mathf.Abs(player.position.z) > 1250);

		if (!isActive && beyondLimit) {
			isActive = true;
			thisGameobject.SetActive (true);
		}else if (isActive && !beyondLimit) {
			isActive = false;
			thisGameobject.SetActive (false);
		}

	}
}
