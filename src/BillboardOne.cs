/*
 * Switches between showing the mesh, the billboard or neither. currentState starts at -1, so the
 * first call always applies, and a repeated call for the current state skips the SetActive work.
 */
using UnityEngine;

public class BillboardOne : MonoBehaviour {

	public GameObject theMesh;
	public GameObject theBB;

	int currentState=-1;

	public void SetMESH(){
		if(currentState==0)return;
		currentState=0;
		theMesh.SetActive (true);
		theBB.SetActive (false);
	}

	public void SetBB(){
		if(currentState==1)return;
		currentState=1;
		theMesh.SetActive (false);
		theBB.SetActive (true);

	}

	public void SetNO(){
		if(currentState==2)return;
		currentState=2;
		theMesh.SetActive (false);
		theBB.SetActive (false);
	}
}
