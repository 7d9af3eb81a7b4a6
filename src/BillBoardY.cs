/*
 * Turns the object about its vertical axis only. Its yaw is set to the negated horizontal angle
 * from camera to object, taken relative to the camera's yaw, minus OffsetY.
 */
using UnityEngine;

public class BillBoardY : MonoBehaviour {

	private Transform thisTransform;
	private Transform camTransform;

	public float OffsetY;

	Param2Point my2Point=new Param2Point();

	void Awake () {

		thisTransform=transform;
		camTransform=Camera.main.transform;
	

	}
	
	// Update is called once per frame
	void Update () {

		my2Point.calculParam(camTransform.position,thisTransform.position,camTransform.eulerAngles.y);

		Vector3 aV = thisTransform.eulerAngles;
		aV.y=-my2Point.angleXZ -OffsetY;
		thisTransform.eulerAngles=aV;
	
	}
}
