using UnityEngine;

/// <summary>
/// Cone course on the "Mission" object. Each cone touched by the car (GrassTouched, layer 8 at
/// Step 1) counts in Config.currentScore, which the score panel shows as a barrier touched.
/// </summary>
public class CheckMain : MonoBehaviour
{
	void Start () {
		Config.currentScore = 0;
	}

	public void TouchCone () {
		Config.currentScore++;
	}
}
