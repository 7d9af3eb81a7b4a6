/*
 * Drives the two pre-mission screens: a mission briefing (type 0) and a refuel screen (type 1).
 * showLoadingMission fills the chosen panel, resets the timers and enables the component. Update
 * then animates the loading text and, after 3.8 s, swaps the loading button for the Go button and
 * disables itself. On hide, the stored type picks the cleanup: the briefing hides the banner ad,
 * and the refuel screen runs the interstitial pacing in ShowInt.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingMissionGui : MonoBehaviour {

	[Header("LOADING MISSION")]
	public Text NameMission;
	public Text Objective;
	public Text Message1;
	public Text Message2;
	public Text Loading;
	public Text Reward;
	public Image Rank;
	public GameObject BtGo;
	public GameObject BtLoading;
	public GameObject UILoadingMission;
	public GameObject UIRefuel;
	
	[Header("REFUEL")]
	public Image foregroundProgress;
	public GameObject BtGoFUEL;
	public GameObject BtLoadingFUEL;
	public Text LoadingFUEL;
	public Text KMtext;
	public Text Speedtext;
	public Text Startext;

	private float countLoading;
	private float countLoading2;
	/// <summary>
	/// StepLoading cycles 0 to 5 every 0.2 s, giving 3, 1, 2, 3, 2, 1 trailing dots so the text
	/// grows and shrinks.
	/// </summary>
	private int StepLoading;
	private int typeLoading;
	private AdmobController admobController;

	void Awake(){
		if(GameObject.Find ("Admob")){
			admobController = (AdmobController)(GameObject.Find ("Admob").GetComponent(typeof(AdmobController)));
		}
	}

	void Update () {
		countLoading += Time.deltaTime;
		countLoading2 += Time.deltaTime;
		if(countLoading2 > 0.2f){
			countLoading2 = 0;
			if (StepLoading==0){
				if(typeLoading==0){
					Loading.text = "加 载 中...";
				}else{
					LoadingFUEL.text = "加油" ;//加 油
				}
			}else if (StepLoading==1){
				if(typeLoading==0){
					Loading.text ="加 载 中.";
				}else{
					LoadingFUEL.text = "加油." ;
				}
			}else if (StepLoading==2){
				if(typeLoading==0){
					Loading.text = "加 载 中..";
				}else{
					LoadingFUEL.text = "加油.." ;
				}
			}else if (StepLoading==3){
				if(typeLoading==0){
					Loading.text ="加 载 中...";
				}else{
					LoadingFUEL.text = "加油..." ;
				}
			}else if (StepLoading==4){
				if(typeLoading==0){
					Loading.text = "加 载 中..";
				}else{
					LoadingFUEL.text = "加油.." ;
				}
			}else if (StepLoading==5){
				if(typeLoading==0){
					Loading.text ="加 载 中.";
				}else{
					LoadingFUEL.text = "加油." ;
				}
			}	
			StepLoading++;
			if(StepLoading > 5){
				StepLoading =0;
			}
		}
		// NOADS ends the wait at once. Disabling the component stops Update, so the button swap
		// happens only once per show.
		if(countLoading>=3.8 || Config.NOADS){
			enabled = false;
			if(typeLoading==0){
				BtGo.SetActive(true);
				BtLoading.SetActive(false);
			}else{
				BtGoFUEL.SetActive(true);
				BtLoadingFUEL.SetActive(false);
			}
		}
		if (typeLoading==1){
			// The refuel bar fills over the same 3.8 s: at 1.9 s it reads 0.5.
			foregroundProgress.fillAmount = countLoading/3.8f;
		}
	}

	public void showLoadingMission(bool yes,int type){
		GetComponentInParent<ManageDialog>().showLoadingMission(yes);
		// Game audio stays paused for as long as the screen is shown.
		AudioListener.pause = yes;
		typeLoading = type;
		if(yes){ // on démarre
			if(typeLoading==0){
				if(admobController!=null && !admobController.isAdMini()){
					admobController.showAd();
				}
				UILoadingMission.SetActive(true);
				UIRefuel.SetActive(false);
				// The tier index is RANK / PALIER_RANK floored, and the sprite index adds one, so
				// a RANK of -1 gives tier -1 and sprite 0.
				int idPalierRank = Mathf.FloorToInt((float)Config.RANK/(float)Config.myMissionManager.PALIER_RANK);
				Rank.sprite = Config.myMissionManager.Ranks[idPalierRank+1];
				NameMission.text = Config.currentRMISSION.Titre911;
				Reward.text = Config.currentRMISSION.EarnCoin.ToString("F0");
				Message1.text = Config.currentRMISSION.Message911;
				Message2.text = Config.currentRMISSION.SecondObjectif;
				Objective.text = Config.currentRMISSION.DefaultObjectif+" - "+Config.currentRMISSION.SecondObjectif;
				countLoading = 0;
				// In debug mode the wait starts past 3.8 s, so the first Update shows Go.
				if (Config.myPoliceDrift.IsDebug){
					countLoading =999;
				}
				countLoading2 = 0;
				StepLoading = 0;
				BtGo.SetActive(false);
				BtLoading.SetActive(true);
				enabled=true;
			}else{
				UILoadingMission.SetActive(false);
				UIRefuel.SetActive(true);
				KMtext.text = "总距离 : "+Config.DistanceKM.ToString("F1")+" km";//总距离
				Speedtext.text = "最大速度 : "+(Config.MaxSpeed*Config.SpeedAdjust).ToString("F0")+" km/h";//最大速度
				Startext.text = "奖金 <color=orange>$</color> 发现 :"+PlayerPrefs.GetInt("findstars",0)+" / 10";
				countLoading = 0;
				countLoading2 = 0;
				StepLoading = 0;
				BtGoFUEL.SetActive(false);
				BtLoadingFUEL.SetActive(true);
				enabled=true;
			}
		}else{
			if(typeLoading==0){
				if(admobController!=null){
					admobController.hideAd();
				}
			}else{
				ShowInt();
			}
		}
	}

	/// <summary>
	/// Paces interstitials on nbMissionRefuel. On an even count one is shown if loaded and the
	/// count advances. If none is loaded, a load is requested and the count stays even, so the next
	/// refuel tries again. Odd counts only preload and advance.
	/// </summary>
	private void ShowInt()
	{
		if(admobController!=null){ // it's good! show pub on menu
			if(Config.nbMissionRefuel%2 == 0){
				if(admobController.isInterstitielLoaded()){
					admobController.showInterstitial();
					Config.nbMissionRefuel++;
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
				Config.nbMissionRefuel++;
			}
		}
	}
}
