// Plain stand-in for the ad service: no ad can be shown or watched here.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	void Awake()
	{
		instance = this;
	}

	public void BtnClick()
	{
	}

	public void GamePause()
	{
	}

	public void GameEnd()
	{
	}

	/// <summary>
	/// The reward for watching an ad: nothing is granted, since no ad can be watched.
	/// </summary>
	public void AddCoin()
	{
	}
}
