using UnityEngine;

/// <summary>
/// The chase camera on "Main Camera". It follows Config.MyPlayer from behind with damped yaw and
/// height; a drag turns the view, and once the view is released it eases back behind the car.
/// DecrocheAndGo unhooks it for a mission intro shot until StopDecroche.
/// </summary>
public class CameraMove : MonoBehaviour {

	public float distance = 9.0f;
	public float height = 3.5f;
	public float lookHeight = 1.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float resetDamping = 4.0f;
	public float minPitch = -20f;
	public float maxPitch = 50f;
	// Units per second the intro shot slides along its direction.
	public float decrocheSpeed = 1.5f;

	// The damped camera height. Teleports set it so the camera does not sweep across the map.
	public float currentHeight;

	private float currentAngle;
	// x is the pitch and y the yaw the player added with a drag.
	private Vector3 viewRotation;
	private bool resetView = true;
	private bool snapNext = true;

	private bool isDecroche;
	private Vector3 decrochePos;
	private Vector3 decrocheLook;
	private Vector3 decrocheDir;

	void LateUpdate () {
		if (isDecroche) {
			decrochePos = decrochePos + decrocheDir * (decrocheSpeed * Time.deltaTime);
			transform.position = decrochePos;
			transform.LookAt (decrocheLook);
			return;
		}
		if (Config.MyPlayer == null) {
			return;
		}
		Transform target = Config.MyPlayer.transform;

		if (resetView) {
			float k = Mathf.Clamp01 (resetDamping * Time.deltaTime);
			viewRotation.x = Mathf.Lerp (viewRotation.x, 0f, k);
			viewRotation.y = Mathf.Lerp (viewRotation.y, 0f, k);
		}

		float wantedAngle = target.eulerAngles.y + viewRotation.y;
		if (snapNext) {
			currentAngle = wantedAngle;
		} else {
			currentAngle = Mathf.LerpAngle (currentAngle, wantedAngle, rotationDamping * Time.deltaTime);
		}

		Vector3 lookAt = target.position + Vector3.up * lookHeight;
		Quaternion rotation = Quaternion.Euler (viewRotation.x, currentAngle, 0f);
		Vector3 pos = lookAt - rotation * Vector3.forward * distance;

		float wantedHeight = pos.y + height;
		if (snapNext) {
			currentHeight = wantedHeight;
		} else {
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		}
		pos.y = currentHeight;
		snapNext = false;

		transform.position = pos;
		transform.LookAt (lookAt);
	}

	public void setRotate (Vector3 r) {
		viewRotation.x = Mathf.Clamp (viewRotation.x + r.x, minPitch, maxPitch);
		viewRotation.y = viewRotation.y + r.y;
	}

	// false while the player drags the view, true once released.
	public void setResetView (bool b) {
		resetView = b;
	}

	/// <summary>
	/// Unhooks the camera: it goes to camPos looking at lookAt, and slides along offsetDir while
	/// the intro lasts. Vector3.zero keeps it still.
	/// </summary>
	public void DecrocheAndGo (Vector3 camPos, Vector3 lookAt, Vector3 offsetDir) {
		isDecroche = true;
		decrochePos = camPos;
		decrocheLook = lookAt;
		decrocheDir = offsetDir;
		transform.position = camPos;
		transform.LookAt (lookAt);
	}

	// Hooks the camera back on the player. With snap, it cuts straight behind the car.
	public void StopDecroche (bool snap) {
		isDecroche = false;
		viewRotation = Vector3.zero;
		snapNext = snap;
	}

	// A fade over a cut: the camera jumps behind the player on the next frame.
	public void SetFade () {
		Instantiate (Resources.Load ("Fade"));
		snapNext = true;
	}
}
