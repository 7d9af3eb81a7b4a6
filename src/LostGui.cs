/*
 * Handles the mission-failed screen. showLost(true) plays a sound and opens the dialog one second
 * later through ShowLostDialog, which applies the rank penalty and shows the rank badge and the
 * failure reason. showLost(false) closes the dialog and runs interstitial pacing unless the player
 * chose retry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class LostGui : MonoBehaviour {

	public Text textFailedExplication;
	public Text textLostPoint;
	public Image imgYourRank;
	public GameObject IASi6;
	private GUITexture i6Ads;

	private AdmobController admobController;
	/// <summary>
	/// Retry sets this so the next close skips the interstitial once; that close then resets it.
	/// </summary>
	private bool dontShowInt = false;

	void Start(){
		if(GameObject.Find ("Admob")){
			admobController = (AdmobController)(GameObject.Find ("Admob").GetComponent(typeof(AdmobController)));
		}
	}

	public void showLost(bool yes){
		if(yes){ // on démarre
			GetComponent<AudioSource>().Play();
			Invoke("ShowLostDialog",1);
		}else{
			GetComponentInParent<ManageDialog>().showLost(false);
			IASi6.SetActive(false);
			if(!dontShowInt){
				ShowInt();
			}else{
				dontShowInt = false;
			}
		}
	}

	void ShowLostDialog(){
		GetComponentInParent<ManageDialog>().showLost(true);
		if(Config.MissionStep!=0){
			// The penalty applies only when MissionStep is non-zero. For example, EarnCoin 200
			// with COEF_LOST_RANK 0.5 subtracts 100, and a RANK of 50 would fall to -50 before the
			// clamp lifts it to -1. RANK is saved to PlayerPrefs right away.
			int pointToSub = Mathf.RoundToInt(Config.currentRMISSION.EarnCoin*Config.myMissionManager.COEF_LOST_RANK);
			int tmpRank = Config.RANK-pointToSub;
			tmpRank = Mathf.Clamp(tmpRank,-1,Config.myMissionManager.NB_RANK * Config.myMissionManager.PALIER_RANK -1);
			Config.RANK = tmpRank;
			PlayerPrefs.SetInt("rank",Config.RANK);
			PlayerPrefs.Save();
			textLostPoint.text = "-"+pointToSub;
			if(Config.DEBUG){
				Debug.Log("Rank "+Config.RANK);
			}
		}else{
			textLostPoint.text = String.Empty;
		}
		int idPalierRank = Mathf.FloorToInt((float)Config.RANK/(float)Config.myMissionManager.PALIER_RANK);
		imgYourRank.sprite = Config.myMissionManager.Ranks[idPalierRank+1];
		// The text is replaced only when a reason is set. The reason is then cleared so it cannot
		// carry into the next failure.
		if(Config.failedExplication != String.Empty){
			
			textFailedExplication.text = Config.failedExplication;
		}
		
		Config.failedExplication = String.Empty;
		i6Ads = (GUITexture) IASi6.GetComponent(typeof(GUITexture));
		float sizeTmp = 250*Config.WidthRatio;
		i6Ads.pixelInset = new Rect(10*Config.WidthRatio,Screen.height-sizeTmp-Config.WidthRatio*12,sizeTmp,sizeTmp); // bottom-left
		IASi6.SetActive(true);
	}

	public void onClick_Home(){
		SceneManager.LoadScene("menu");
	}

	/// <summary>
	/// This uses the same pacing as the refuel screen, but on nbMissionJouer modulo PubHz. An
	/// interstitial is tried on every PubHz-th close, and the count advances only when one is shown
	/// or when none is due.
	/// </summary>
	private void ShowInt()
	{
		if(admobController!=null){ // it's good! show pub on menu
			if(Config.nbMissionJouer%Config.PubHz == 0){
				if(admobController.isInterstitielLoaded()){
					admobController.showInterstitial();
					Config.nbMissionJouer++;
					if(!Config.NOADS){
						Instantiate(Resources.Load("LoadingAds"));
					}
				}else{
					admobController.loadInterstitial();
				}
			}else{
				if(!admobController.isInterstitielLoaded()){
					admobController.loadInterstitial();
				}
				Config.nbMissionJouer++;
			}
		}
	}
	public void OnClickRetryMission() {
		dontShowInt = true;
		Config.myMissionManager.onClickLostEndRetry();
	}
}
