/*
 * One collectible star keyed by ID. If PlayerPrefs "star-ID" is 1, Start hides it; otherwise a
 * layer-8 trigger reports it to StarsMain and then saves that flag.
 */
using UnityEngine;

public class StarsOne : MonoBehaviour {

	private StarsMain myStars;
	public bool Available = true;
	public int ID;

	void Start () {
		myStars = GameObject.Find("MainStars").GetComponent<StarsMain>();
		if (PlayerPrefs.GetInt("star-"+ID.ToString(), 0) == 0) {
			Available = true;
		}
		else {
			Available = false;
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter (Collider check) {
		if (!Available) {return;}
		if (check.gameObject.layer == 8) {
			myStars.GetOneMore(transform.position);
			PlayerPrefs.SetInt("star-"+ID.ToString(), 1);
			PlayerPrefs.Save();
			Available = false;
			gameObject.SetActive(false);
		}
	}
}
