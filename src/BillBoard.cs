/*
 * Copies the main camera's rotation every frame so the object faces the same way. With SameSize,
 * the uniform scale equals the camera distance clamped to ClampSize.x..y; for example, 50 with
 * 10..30 gives 30.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour {

	private Transform thisTransform;
	private Transform camTransform;

	public bool SameSize;

	public Vector2 ClampSize;

	// Use this for initialization
	void Awake () {

		thisTransform=transform;
		camTransform=Camera.main.transform;

	}
	
	// Update is called once per frame
	void Update () {

			thisTransform.rotation=camTransform.rotation;

		if(SameSize){

			float aDist = (camTransform.position - thisTransform.position).magnitude;

			thisTransform.localScale=Vector3.one*Mathf.Clamp(aDist,ClampSize.x,ClampSize.y);

		}



	}
}
