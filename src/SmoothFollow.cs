/*
 * Camera rig that runs in LateUpdate, after the target has moved for the frame. It eases its yaw
 * and height toward the target's, stands distance units behind the target along that eased yaw,
 * then looks at it.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
[System.Serializable]
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public virtual void LateUpdate () {
		if (target)
		{
			var wantedRotationAngle = target.eulerAngles.y;

			var wantedHeight = target.position.y + height;
			
			
			var currentRotationAngle = transform.eulerAngles.y;
			var currentHeight = transform.position.y;

			// LerpAngle takes the short way across 0/360, so a turn from 350 to 10 degrees eases
			// through 0.
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, 
			                                        rotationDamping * Time.deltaTime);

			// Each frame closes damping × deltaTime of the gap; with heightDamping 2 at 50 fps
			// that is 4%.
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, 
			                            heightDamping * Time.deltaTime);

			var currentRotation = Quaternion.Euler (0f, currentRotationAngle, 0f);

			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;

			var tempPos = transform.position;
			tempPos.y = currentHeight;
			transform.position = tempPos;

			transform.LookAt (target);
		}
	}

	public virtual void Main () {
	}
}
