using UnityEngine;

/// <summary>
/// Blinking warning: while on, Warning is shown and hidden in turn every Period seconds.
/// </summary>
public class Clignote : MonoBehaviour
{
	public GameObject Warning;
	public float Period = 0.5f;

	bool isWarning;
	float count;

	void Update () {
		if (!isWarning)
			return;
		count += Time.deltaTime;
		if (count >= Period) {
			count -= Period;
			Warning.SetActive(!Warning.activeSelf);
		}
	}

	/// <summary>
	/// Turning it on starts with the warning shown; turning it off hides it.
	/// </summary>
	public void setWarning (bool on) {
		isWarning = on;
		count = 0;
		Warning.SetActive(on);
	}
}
