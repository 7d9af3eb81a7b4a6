/*
 * Hides its game object after a delay; a new request replaces any pending one.
 */
using UnityEngine;

public class AutoDesactive : MonoBehaviour {

	 public void SetAutoDesactivate(float time){

		CancelInvoke ();

		Invoke ("Desactive", time);

	}


	void Desactive(){

		gameObject.SetActive (false);


	}



}
