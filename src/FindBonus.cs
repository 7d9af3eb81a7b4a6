using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup StarsMain instantiates when a hidden star is found; it fills both texts.
/// </summary>
public class FindBonus : MonoBehaviour {

	public Text txtText;
	public Text txtText2;
}
