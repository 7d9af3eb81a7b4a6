/*
 * Shows the rigidbody's velocity projected on the transform's forward axis, so reversing gives a
 * negative reading.
 */
using UnityEngine;

public class Speed : MonoBehaviour {
	private float speed;
	public Rigidbody thisRigidbody;
	public Transform thisTransform;
	
	void Update()
	{
		speed = Vector3.Dot(thisRigidbody.velocity, thisTransform.forward);
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(0, 0, Screen.width * 0.1f, Screen.height * 0.1f), "Speed : " +speed);
	}
}
