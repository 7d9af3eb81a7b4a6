using UnityEngine;

/// <summary>
/// Helicopter side of the demolition mission (type 30). Awake registers this script on the
/// player's PlayerMoveCopter2, whose second button fires a rocket.
/// </summary>
public class DemolitionHeli : MonoBehaviour
{
	public WeaponSystem myRockets;

	void Awake () {
		PlayerMoveCopter2 player = (PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
		player.myDemolitionMain = this;
	}

	public void SecondBT () {
		myRockets.Launch();
	}
}
