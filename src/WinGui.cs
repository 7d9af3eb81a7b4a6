/*
 * Shows the mission-win panel. showWin(true) plays a sound, and one second later ShowWinDialog
 * adds the mission's EarnCoin to both rank and coins, saves them to PlayerPrefs, fills the rank
 * texts and sprites, and schedules animations with Invoke. Update then counts the coin display up.
 * showWin(false) cancels pending invokes, can show an achievement, and may show or request an
 * interstitial through ShowInt. Start disables the component, so Update runs only while the panel
 * is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinGui : MonoBehaviour
{
	public AudioSource audioWin;
	public AudioSource audioStar;
	public AudioSource audioCoins;
	public AudioSource audioRankUpEffect;
	public Text txtType;
	public Text txtEarn;
	public Text txtNextRank;
	public Text totalCoins;
	public GameObject animSameRank;
	public GameObject animNewRank;
	public GameObject animNewRankEffect;
	public GameObject goNextRank;
	public GameObject goCongrats;
	public Image imgYourRank;
	public Image imgNewRank;
	public Image imgPreviousRank;
	public Image imgNextRank;
	public GameObject IASi6;

	private GUITexture i6Ads;

	/// <summary>
	/// 1 while the coin counter animates in Update, 0 otherwise. It is set by ShowAddCoins and
	/// reset when the count finishes or when showWin is called.
	/// </summary>
	private int StepDrawCoins;

	private AdmobController admobController;
	private float lastCoins, lastCoinsCount;
	
	// Use this for initialization
	void Start()
	{
		if (GameObject.Find("Admob")) {
			admobController = (AdmobController)GameObject.Find("Admob").GetComponent(typeof(AdmobController));
		}
		enabled = false;
	}

	public void showWin(bool yes)
	{
		enabled = yes;
		StepDrawCoins = 0;

		animSameRank.SetActive(false);
		animNewRank.SetActive(false);
		animNewRankEffect.SetActive(false);
		goNextRank.SetActive(false);
		goCongrats.SetActive(false);

		if (yes) {
			audioWin.Play();
			Invoke("ShowWinDialog", 1.0f);
		} else {
			// Every pending Invoke is cancelled, so closing within the first second skips the
			// dialog, the animations and the reward itself.
			CancelInvoke();
			IASi6.SetActive(false);
			
			if (HaveToShowAchievement) {
				GetComponentInParent<ManageDialog>().showAchievement();
			}
			GetComponentInParent<ManageDialog>().showWin(false);
			
			// dontShowInt is set by OnClickRetryMission, so a retry skips one interstitial check
			// and then clears the flag.
			if (!dontShowInt) {
				ShowInt();
			} else {
				dontShowInt = false;
			}
		}
	}

	void ShowWinDialog()
	{
		GetComponentInParent<ManageDialog>().showWin(true);

		int oldRank = Config.RANK;
		if (oldRank < 0) oldRank = 0;
		// Rank points fall into tiers of PALIER_RANK points. With PALIER_RANK 1000, 2500 points is
		// tier 2, and the sprite index used below is the tier plus 1.
		int oldImgRank = Mathf.FloorToInt((float)oldRank / (float)Config.myMissionManager.PALIER_RANK);

		int tmpRank = oldRank + Mathf.RoundToInt(Config.currentRMISSION.EarnCoin);
		// The rank is capped at the last point of the top tier. With NB_RANK 10 and PALIER_RANK
		// 1000 the cap is 9999, so newImgRank is at most 9.
		tmpRank = Mathf.Clamp(tmpRank, 0, Config.myMissionManager.NB_RANK * Config.myMissionManager.PALIER_RANK - 1);
		int newImgRank = Mathf.FloorToInt((float)tmpRank / (float)Config.myMissionManager.PALIER_RANK);

		imgYourRank.sprite = Config.myMissionManager.Ranks[oldImgRank + 1];

		bool newRank = false;
		if (oldImgRank != newImgRank) {
			newRank = true;
		}

		Config.RANK = tmpRank;
		if (Config.DEBUG) Debug.Log("Rank " + Config.RANK);

		txtType.text = Config.currentRMISSION.Titre911;
		txtEarn.text = "+" + Utils.FormatSpaceNumber(Config.currentRMISSION.EarnCoin);

		imgNewRank.sprite = Config.myMissionManager.Ranks[newImgRank + 1];
		
		// txtNextRank shows the points left to the next tier. At tier 2 with PALIER_RANK 1000 and
		// rank 2500, it shows (3*1000 - 2500) = $500. The top tier shows goCongrats instead.
		if (newImgRank+1 < Config.myMissionManager.NB_RANK) {
			goNextRank.SetActive(true);
			imgPreviousRank.sprite = Config.myMissionManager.Ranks[newImgRank + 1];
			imgNextRank.sprite = Config.myMissionManager.Ranks[newImgRank + 2];
			txtNextRank.text = "$" + ((newImgRank+1) * Config.myMissionManager.PALIER_RANK - Config.RANK).ToString("F0");
		} else {
			goCongrats.SetActive(true);
		}

		lastCoinsCount = 0;
		lastCoins = Config.COINS;
		Config.COINS += Mathf.RoundToInt(Config.currentRMISSION.EarnCoin);
		Config.myPoliceDrift.myMissionUI.RefreshTotalCoin();

		PlayerPrefs.SetInt("rank", Config.RANK);
		PlayerPrefs.SetInt("coins", Config.COINS);
		PlayerPrefs.Save();

		// On a tier change, the old-rank sprite appears without its animation, then the new rank
		// appears at 0.5 s and its effect at 1.0 s. In either branch, coins start counting at 1.5
		// s.
		if (newRank) {
			// same sprite
			animSameRank.GetComponent<Animator>().enabled = false;
			animSameRank.SetActive(true);
			Invoke("ShowNewRank", 0.5f);
			Invoke("ShowNewRankEffect", 1.0f);

			Invoke("ShowAddCoins", 1.5f);
		} else {
			Invoke("ShowRank", 0.5f);
			Invoke("ShowAddCoins", 1.5f);
		}

		// ACHIEVEMENT
		HaveToShowAchievement = false;
		int achiev1 = PlayerPrefs.GetInt("achiev1", 0);
		int achiev2 = PlayerPrefs.GetInt("achiev2", 0);
		int achiev3 = PlayerPrefs.GetInt("achiev3", 0);
		int achiev4 = PlayerPrefs.GetInt("achiev4", 0);
		int achiev5 = PlayerPrefs.GetInt("achiev5", 0);

		// Only the first unearned threshold is granted per win, checking the lowest first. Going
		// from 0 to 4500 coins grants achiev1 now and achiev2 on a later win.
		if (Config.COINS >= 1500 && achiev1 == 0) {
			PlayerPrefs.SetInt("achiev1", 1);
			HaveToShowAchievement = true;
		} else if (Config.COINS >= 4000 && achiev2 == 0) {
			PlayerPrefs.SetInt("achiev2", 1);
			HaveToShowAchievement = true;
		} else if (Config.COINS >= 7000 && achiev3 == 0) {
			PlayerPrefs.SetInt("achiev3", 1);
			HaveToShowAchievement = true;
		} else if (Config.COINS >= 8500 && achiev4 == 0) {
			PlayerPrefs.SetInt("achiev4", 1);
			HaveToShowAchievement = true;
		} else if (Config.COINS >= 10000 && achiev5 == 0) {
			PlayerPrefs.SetInt("achiev5", 1);
			HaveToShowAchievement = true;
		}

		// I6 ADS
		i6Ads = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
		
		// Positions are in scaled pixels. With WidthRatio 2, the texture is 500x500 at (20, 44).
		float a = 250 * Config.WidthRatio;
		i6Ads.pixelInset = new Rect(10 * Config.WidthRatio, Config.WidthRatio * 22, a, a);
		IASi6.SetActive(true);
	}

	void ShowAddCoins()
	{
		audioCoins.Play();
		StepDrawCoins = 1;
		Invoke("LaunchCoinAnim", 0.0f);
		Invoke("LaunchCoinAnim", 0.3f);
		Invoke("LaunchCoinAnim", 0.7f);
	}

	void LaunchCoinAnim()
	{
		Instantiate(AddCoinsObj);
	}

	void ShowRank()
	{
		audioStar.Play();
		animSameRank.GetComponent<Animator>().enabled = true;
		animSameRank.SetActive(true);
	}

	void ShowNewRank()
	{
		audioStar.Play();
		animNewRank.SetActive(true);
	}

	void ShowNewRankEffect()
	{
		audioRankUpEffect.Play();
		animNewRankEffect.SetActive(true);
	}

	public void Update()
	{
		if (StepDrawCoins == 1 && lastCoins < Config.COINS) {
			// Progress grows by 0.55 per second, so the counter reaches the new total after about
			// 1.8 s.
			lastCoinsCount += Time.deltaTime * 0.55f;
			float tmpCoin = Mathf.Lerp(lastCoins, Config.COINS, lastCoinsCount);
			if (lastCoinsCount >= 1.0f) {
				tmpCoin = Config.COINS;
				StepDrawCoins = 0;
			}
			totalCoins.text = Utils.FormatSpaceNumber(Mathf.RoundToInt(tmpCoin));
		}
	}

	void ShowInt()
	{
		if (admobController != null) {
			// Every PubHz-th mission tries to show a loaded interstitial. If none is loaded at
			// that point, one is requested and nbMissionJouer is not advanced, so the next win
			// tries again.
			if (Config.nbMissionJouer % Config.PubHz == 0) {
				if (admobController.isInterstitielLoaded()) {
					admobController.showInterstitial();
					Config.nbMissionJouer ++;
					if (!Config.NOADS) {
						Instantiate(Resources.Load("LoadingAds"));
					}
				} else {
					admobController.loadInterstitial();
				}
			} else {
				if (!admobController.isInterstitielLoaded()) {
					admobController.loadInterstitial();
				}
				Config.nbMissionJouer ++;
			}
		}
	}

	bool dontShowInt;
	public GameObject AddCoinsObj;
	bool HaveToShowAchievement;

	public void OnClickRetryMission()
	{
		dontShowInt = true;
		Config.myMissionManager.onClickRetryMission();
	}
}
