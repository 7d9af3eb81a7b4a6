/*
 * Starts or stops the AudioSource on this GameObject; GetComponent looks it up on every call.
 */
using UnityEngine;

public class SparksEffect : MonoBehaviour {
	void Awake () {
	}
	
	public void ActiveSparks () {
		GetComponent<AudioSource>().Play();
	}
	
	public void DesactiveSparks () {
		GetComponent<AudioSource>().Stop();
	}
}
