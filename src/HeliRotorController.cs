using UnityEngine;

/// <summary>
/// Spins one rotor of the player's helicopter. HelicopterController sets RotarSpeed (degrees per
/// second) every step; CoefPale4 scales it for the slow blade model.
/// </summary>
public class HeliRotorController : MonoBehaviour {

	Transform thisTransform;
	public Vector3 direction = new Vector3 (0, 1, 0);
	public float RotarSpeed;
	public float CoefPale4 = 1;

	void Awake () {
		thisTransform = transform;
	}

	void Update () {
		thisTransform.Rotate(direction, RotarSpeed * CoefPale4 * Time.deltaTime);
	}
}
