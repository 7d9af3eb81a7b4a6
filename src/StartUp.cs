/*
 * Start-up step that runs in Awake in each scene that contains it. The first run sets sleep,
 * quality and frame rate, sorts the screen into a size class, computes layout ratios and loads
 * saved settings into Config. It then sets Config.isInitailzed, so later runs skip that block.
 * Every run makes sure the helper objects exist; in-game scenes also settle drift or normal
 * handling and may spawn the saved car named "Player". The low-fps check flag is set last each
 * time.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {
	public bool initCAR = false;
	public bool FromInGame = true;
	public int forceModeNormalDrift = 0;

	void Awake () {
		if (!Config.isInitailzed) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			//Low by default
			QualitySettings.SetQualityLevel(1, true);

			//Smoother Knob
			Application.targetFrameRate = 45;

			//Check Quality
			int xres = Mathf.Max(Screen.width, Screen.height);
			int yres = Mathf.Min(Screen.width, Screen.height);
			
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				Config.screenDPI = 149f;
			}
			else {
				Config.screenDPI = Screen.dpi;
			}

			// The size class comes from the long side in inches. Example: 1920 px at 400 dpi is
			// 4.8 in, so MiniTablette; 2560 px at 300 dpi is 8.5 in, so Tablette. A long side from
			// 700 to 1279, or one of 1280 or more with zero DPI, sets no flag.
			if (xres >= 1280 && Config.screenDPI != 0) {
				float inch = xres / Config.screenDPI;

				if (inch > 5.5f) {
					//Tablette
					Config.Tablette = true;
				}
				else if (inch >= 4) {
					//MiniTablette
					Config.MiniTablette = true;
				}
			}
			else if (xres < 700){
				Config.Mini = true;
			}
			
			if (Config.DEBUG) {
				Utils.Log("Mini : "+Config.Mini + " - Tablette : " +Config.Tablette + " - MiniTablette : "+Config.MiniTablette+ " - DPI : "+Screen.dpi+"("+Screen.width+")");
			}

			//Resize for different screen
			float screenRatio = (float)xres / (float)yres;
			// This uses FictifWidth before the branch below may widen it.
			Config.WidthRealRatio = xres / Config.FictifWidth;

			// Screens wider than 1.82:1 keep the virtual height and widen the virtual width;
			// others keep the width and derive the height. Example: 2340×1080 is 2.17, so the
			// width becomes FictifHeight × 2340 / 1080.
			if (screenRatio > 1.82f) {
				Config.FictifWidth = Config.FictifHeight * xres / yres;
			}
			else {
				//Normal ratio
				Config.FictifHeight = Config.FictifWidth * yres / xres;
			}

			Config.WidthRatio = xres / Config.FictifWidth;
			Config.HeightRatio = yres / Config.FictifHeight;
			Config.HeightRealRatio = yres / 480f;
			
			//Load Config
			Config.nbMissionFinished = PlayerPrefs.GetInt("missionfinished", 0);
			Config.COINS = PlayerPrefs.GetInt("coins", 0);
			// -1 marks an unset rank; StarsMain raises it to 0 before adding to it.
			Config.RANK = PlayerPrefs.GetInt("rank", -1);

			Config.CAR = PlayerPrefs.GetInt("car", 1);
			// Missing colour keys default to 1, which gives white smoke; SmokeMenu writes these
			// three keys.
			float SmR = PlayerPrefs.GetFloat("smokecolor-r", 1);
			float SmG = PlayerPrefs.GetFloat("smokecolor-g", 1);
			float SmB = PlayerPrefs.GetFloat("smokecolor-b", 1);
			Config.COLORSMOKE = new Color(SmR, SmG, SmB);
			Config.TIRE = PlayerPrefs.GetInt("tire", 0);
			Config.RENDERER = PlayerPrefs.GetInt("renderer", 0);
			Config.MaxSpeed = PlayerPrefs.GetFloat("maxspeed", 0);
			Config.DistanceKM = PlayerPrefs.GetFloat("distancekm", 0);
			int lefthand = PlayerPrefs.GetInt("lefthand", 1);
			if (lefthand == 0) { Config.leftHand = false; }
			else { Config.leftHand = true; }
			
			int noAds = PlayerPrefs.GetInt("noads", 0);
			if (noAds == 1) {Config.NOADS = true;}
			else {Config.NOADS = false;}

			Config.PadMode = PlayerPrefs.GetInt("pad", 1);
			Config.Quality = PlayerPrefs.GetInt("quality", 0);
		

			int muteall = PlayerPrefs.GetInt("muteall", 0);
			if (muteall == 0) {
				Config.muteAll = false;
				AudioListener.pause = false;
			}
			else {
				Config.muteAll = true;
				AudioListener.pause = true;
			}
			int mutemusic = PlayerPrefs.GetInt("mutemusic", 0);
			if (mutemusic == 0) {
				Config.muteMusic = false;
			}
			else {
				Config.muteMusic = true;
			}

			LoadPub();
			Config.guiskin = (GUISkin)Resources.Load("MainGui");

			//Control Init
			Config.AllControl = GameObject.Find("AllControl");
			
			//Init Math
			CosSinFast.InitTab();

			//Init Finished
			Config.isInitailzed = true;
		}
			
		//Init Clic
		if (!GameObject.Find("ClicButton")) {
			// Instantiate adds a "(Clone)" suffix to the name, so the object is renamed to match
			// the GameObject.Find check on later runs.
			GameObject tmpObj = Instantiate(Resources.Load("ClicButton")) as GameObject;
			tmpObj.name = "ClicButton";
		}

		//Init GoogleAnalytics
		if (!GameObject.Find("GoogleAnalytics")) {
			GameObject tmpObj = Instantiate(Resources.Load("GoogleAnalytics")) as GameObject;
			tmpObj.name = "GoogleAnalytics";
		}
		
		//Init IAS
		if (!GameObject.Find("IASController")) {
			GameObject tmpObj = Instantiate(Resources.Load("IASController")) as GameObject;
			tmpObj.name = "IASController";
		}
		
		//Init AdMob
		if (!GameObject.Find("Admob")) {
			GameObject tmpObj = Instantiate(Resources.Load("Admob")) as GameObject;
			tmpObj.name = "Admob";
			AdmobController adm = (AdmobController) tmpObj.GetComponent(typeof(AdmobController));
			adm.loadInterstitial();
		}
		
		if (FromInGame) {
			// 2 forces drift and 1 forces normal; otherwise the mode already in Config stays.
			if (forceModeNormalDrift == 2 || (Config.MODE_DRIFT && forceModeNormalDrift != 1)) {
				Config.MODE_DRIFT = true;
				RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;
			}
			else if (forceModeNormalDrift == 1 || !Config.MODE_DRIFT){
				Config.MODE_DRIFT = false;
				RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;
			}

			if (initCAR) {
				// Without saved lastpos keys the car spawns at (-319, 41, -985); Config.CAR picks
				// the prefab under Resources/car.
				Vector3 lastpos = new Vector3(PlayerPrefs.GetFloat("lastposX", -319), PlayerPrefs.GetFloat("lastposY", 41), PlayerPrefs.GetFloat("lastposZ", -985));
				GameObject tmpPlayer = Instantiate(Resources.Load("car/Car"+Config.CAR), lastpos, Quaternion.identity) as GameObject;
				tmpPlayer.name = "Player";
			}
		}

		int checklowfps = PlayerPrefs.GetInt("checklowfps", 0);
		// Stored values 0 and 1, including the unset default, turn the low-fps check on; 2 or more
		// turn it off.
		if (checklowfps <= 1) {
			Config.checkLowFps = true;
		}
		else {Config.checkLowFps = false;}
	}

	private void LoadPub () {
		Config.PubProvider = PlayerPrefs.GetInt("pubprovider", 0);
	}
}
