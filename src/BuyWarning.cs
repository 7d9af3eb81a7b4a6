/*
 * Replays its BuyWarning animation at 1.5x speed, first after 3 s and then every Hz seconds.
 */
using UnityEngine;

public class BuyWarning : MonoBehaviour {

	Animation myAnim;
	public float Hz=3;

	// Use this for initialization
	void Start () {
	
		myAnim=GetComponent<Animation>();

		InvokeRepeating("PlayAnim",3,Hz);
	}
	
	void PlayAnim () {
	
		myAnim["BuyWarning"].speed=1.5f;

		myAnim.Play();


	}


}
