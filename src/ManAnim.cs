/*
 * Starts the phone animation, plays the AudioSource after one second if one exists, and crossfades
 * to waiting after 25 seconds.
 */
using UnityEngine;

public class ManAnim : MonoBehaviour {


	// Use this for initialization
	void Start () {
		GetComponent<Animator>().Play("phonelong");
		Invoke("AudioPhone",1);
		Invoke("AnimWaiting",25);
	}

	void AudioPhone(){
		if(GetComponent<AudioSource>()){
			GetComponent<AudioSource>().Play();
		}
	}

	void AnimWaiting(){
		GetComponent<Animator>().CrossFade("waiting",0.03f);
	}
}
