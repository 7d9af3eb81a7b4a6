/*
 * Parent of the collectible stars. It shows only the stars still available and within
 * Config.ObjectDistance of the Player, and rewards each pickup a child StarsOne reports. A pickup
 * raises the saved found count, spawns a burst effect and a bonus popup, then adds GiveCoins to
 * both coins and rank and saves them.
 */
using UnityEngine;

public class StarsMain : MonoBehaviour {
	private StarsOne[] allStars;
	public Transform balloonExplode;
	public GameObject FindBonusUi;
	public int GiveCoins = 10000;
	private int findStars;
	private Transform player;

	void Awake () {
		allStars = gameObject.GetComponentsInChildren<StarsOne>();
		findStars = PlayerPrefs.GetInt("findstars", 0);
		player = GameObject.Find("Player").transform;
	}

	public void ActiveAllStars (bool yes) {
		if (!yes) {
			foreach (StarsOne star in allStars) {
				star.gameObject.SetActive(false);
			}
		}
		else {
			foreach (StarsOne star in allStars) {
				if (star.Available) {
					star.gameObject.SetActive(true);
				}
			}
		}
	}

	public void GetOneMore (Vector3 pos) {
		findStars ++;
		PlayerPrefs.SetInt("findstars", findStars);
		PlayerPrefs.Save();
		
		Instantiate(balloonExplode, pos + Vector3.up*1.0f, transform.rotation);
		GameObject bonusUi = Instantiate(FindBonusUi);
		bonusUi.GetComponent<FindBonus>().txtText.text = "你找到了 $" + Utils.FormatSpaceNumber(GiveCoins);
		bonusUi.GetComponent<FindBonus>().txtText2.text = "(奖金 : " +findStars.ToString()+" / 10)";
		
		Config.COINS += GiveCoins;

		//Mission Find Star
		int rank = Config.RANK;
		// StartUp loads an unset rank as -1, so it counts from 0 here. Example: -1 becomes 0,
		// adding 10000 gives 10000, and the result is clamped to NB_RANK × PALIER_RANK − 1.
		if (rank < 0) {rank = 0;}
		
		int newrank = rank + GiveCoins;
		newrank = Mathf.Clamp(newrank, 0, Config.myMissionManager.NB_RANK * Config.myMissionManager.PALIER_RANK - 1);
		
		Config.RANK = newrank;
		if (Config.DEBUG) {
			Debug.Log("Rank " + Config.RANK);
		}
		
		PlayerPrefs.SetInt("rank", Config.RANK);
		
		PlayerPrefs.SetInt("coins", Config.COINS);
		PlayerPrefs.Save();
	}
	
	void Update () {
		// Distance culling runs only when refreshObjectQuality is set and MissionStep is 0; stars
		// already collected stay hidden.
		if (!Config.refreshObjectQuality || Config.MissionStep != 0) {return;}

		foreach (StarsOne star in allStars) {
			if (star.Available) {
				float dist = Utils.DistanceFast(star.transform.position, player.position);
				if (dist > Config.ObjectDistance) {
					star.gameObject.SetActive(false);
				}
				else {
					star.gameObject.SetActive(true);
				}
			}
		}
	}

}
