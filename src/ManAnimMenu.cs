/*
 * When Utils.nbRandom(4) returns 1, crossfades to the phone animation after 2 s and to waiting
 * after 27 s.
 */
using UnityEngine;

public class ManAnimMenu : MonoBehaviour {
	void Awake () {
		int rand = Utils.nbRandom(4);
		if(rand == 1){
			Invoke("AnimPhone",2);
			Invoke("AnimWaiting",27);
		}
	}
	void AnimWaiting(){
		GetComponent<Animator>().CrossFade("waiting",0.03f);
	}
	void AnimPhone(){
		GetComponent<Animator>().CrossFade("phonelong",0.03f);
	}

}
