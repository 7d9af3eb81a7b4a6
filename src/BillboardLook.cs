/*
 * Each frame the object points along the main camera's forward, using the camera's up, so it
 * matches the camera's full rotation including roll.
 */
using UnityEngine;

public class BillboardLook : MonoBehaviour {

	private Camera m_Camera;
	
	private Transform thisTransform;

	void Awake()
	{
		m_Camera = Camera.main;
		thisTransform=transform;
	}
	
	void Update()
	{
		
		// Align with the camera's orientation every frame
		thisTransform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
		               m_Camera.transform.rotation * Vector3.up);
		
	}

}
