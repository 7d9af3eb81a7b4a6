using UnityEngine;

/// <summary>
/// Rocket launcher. Launch fires a copy of RocketPrefab from LaunchPoint; the rocket starts with
/// the carrier's forward speed, so it never falls behind the helicopter that fires it.
/// </summary>
public class WeaponSystem : MonoBehaviour
{
	public Rocket RocketPrefab;
	public Transform LaunchPoint;

	public void Launch () {
		Rocket rocket = Instantiate(RocketPrefab, LaunchPoint.position, LaunchPoint.rotation);
		Rigidbody carrier = GetComponentInParent<Rigidbody>();
		float initSpeed = 0;
		if (carrier != null)
			initSpeed = Mathf.Max(0, Vector3.Dot(carrier.velocity, LaunchPoint.forward));
		rocket.SetInit(initSpeed);
	}
}
