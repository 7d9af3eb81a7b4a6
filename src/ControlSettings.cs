using UnityEngine;

/// <summary>
/// The input response curves, set in the inspector. PlayerMove reads the two car curves and
/// PlayerMoveCopter2 the helicopter ones.
/// </summary>
public class ControlSettings : MonoBehaviour {

	[Header("CAR")]
	public AnimationCurve TURN_CURVE_WHEEL;
	public AnimationCurve TURN_CURVE_TILT;

	[Header("HELICOPTER")]
	public AnimationCurve FORWARD_CURVE;
	public AnimationCurve GYRO_CURVE;
	public AnimationCurve TURN_CURVE;
	public AnimationCurve STRAFE_CURVE;
	public AnimationCurve THRUST_CURVE;
}
