/*
 * Drives the pause dialog. askForPause switches between a paused state (Config.Step 3) and the
 * step saved in Config.LastStep, freezing time, audio and the in-game controls while paused. On
 * entering pause, InitPauseDiag copies the current Config settings into the dialog widgets. The
 * control, left-hand and quality handlers write the chosen setting back to Config and PlayerPrefs,
 * and the control handlers also switch the on-screen pads through ManageGUI. The scene buttons
 * restore timeScale before loading another scene.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseGui : MonoBehaviour {

	/// <summary>
	/// Root object of the in-game controls; it is deactivated while paused so touch input cannot
	/// reach the vehicle.
	/// </summary>
	private GameObject allControl;	
	private ManageGUI myGui;
	
	private ManageQuality myQuality;

	// Edit in inspector
	public Text textQuality;
	public Text textControl;
	public Text textRespawn;
	public GameObject btRetryingMission;

	public Image imgCtrlButton;
	public Image imgCtrlWheel;
	public Image imgCtrlGyro;
	public Sprite ctrlButton1, ctrlButton2, ctrlWheel1, ctrlWheel2, ctrlGyro1, ctrlGyro2;

	public Toggle optLefthand;
	public Slider sliderQuality;
	public GameObject IASi6;
	private GUITexture i6Ads;

	/// <summary>
	/// All three lookups go by scene object name, so renaming any of those objects makes these
	/// lines throw.
	/// </summary>
	void Awake () {
		allControl = GameObject.Find ("AllControls");
		myQuality = (ManageQuality)GameObject.Find ("Fps").GetComponent(typeof (ManageQuality));
		myGui = (ManageGUI)GameObject.Find ("GuiControl").GetComponent (typeof (ManageGUI));
		
	}

	/// <summary>
	/// Reuses the click handlers so sprites, label and pads end up exactly as after a user click;
	/// as a side effect it saves PadMode to PlayerPrefs again. A Quality value other than -1, 0 or
	/// 1 leaves the slider and label untouched.
	/// </summary>
	void InitPauseDiag () {
		if (Config.PadMode == 0) {
			onClick_ControlGyro();
		}
		if (Config.PadMode == 1) {
			onClick_ControlButton();
		}
		if (Config.PadMode == 2) {
			onClick_ControlWheel();
		}

		if (Config.Quality == -1) {
			sliderQuality.value = 0f;
			textQuality.text = "质 量 ：低";
		}
		if (Config.Quality == 0) {
			sliderQuality.value = 0.5f;
			textQuality.text = "质 量 ：中";
			
		}
		if (Config.Quality == 1) {
			sliderQuality.value = 1f;
			textQuality.text = "质 量 ：高";
		}

		// The respawn button label, and whether the retry button shows, depend only on whether
		// MissionStep is nonzero.
		btRetryingMission.SetActive (Config.MissionStep != 0);
		if (Config.MissionStep != 0) {
			textRespawn.text = "中 止 任 务";
		} else {
			textRespawn.text = "重 生";
		}
		optLefthand.isOn = Config.leftHand;
	}

	/// <summary>
	/// Each control handler shows its own icon with sprite 1 and the other two with sprite 2.
	/// Button mode shows only the right pad, wheel mode only the steer pad, and gyro mode hides
	/// both.
	/// </summary>
	public void onClick_ControlButton () {
		imgCtrlButton.sprite = ctrlButton1;
		imgCtrlWheel.sprite = ctrlWheel2;
		imgCtrlGyro.sprite =  ctrlGyro2;

		textControl.text = "控 件：按 钮";

		Config.PadMode = 1;
		myGui.guiSteerPad.gameObject.SetActive(false);
		myGui.guiRightPad.gameObject.SetActive(true);

		// The "pad" key stores the same 0/1/2 code as Config.PadMode, so the next load restores
		// this mode.
		PlayerPrefs.SetInt("pad", Config.PadMode);
		PlayerPrefs.Save();
	}
	public void onClick_ControlWheel () {
		imgCtrlButton.sprite = ctrlButton2;
		imgCtrlWheel.sprite = ctrlWheel1;
		imgCtrlGyro.sprite = ctrlGyro2;
		
		textControl.text = "控 制：方 向 盘";

		Config.PadMode = 2;
		myGui.guiSteerPad.gameObject.SetActive(true);
		myGui.guiRightPad.gameObject.SetActive(false);

		PlayerPrefs.SetInt("pad", Config.PadMode);
		PlayerPrefs.Save();
	}
	public void onClick_ControlGyro () {
		imgCtrlButton.sprite = ctrlButton2;
		imgCtrlWheel.sprite = ctrlWheel2;
		imgCtrlGyro.sprite = ctrlGyro1;
		
		textControl.text = "控 制：陀 螺 仪";

		Config.PadMode = 0;
		myGui.guiSteerPad.gameObject.SetActive(false);
		myGui.guiRightPad.gameObject.SetActive(false);

		PlayerPrefs.SetInt("pad", Config.PadMode);
		PlayerPrefs.Save();

	}
	
	public void onClickOptionLefthand () {
		// Copies the toggle's current state instead of flipping Config, so Config always matches
		// the widget, then ManageGUI updates the layout for the new side.
		Config.leftHand = optLefthand.isOn;
		if (Config.leftHand) {
			PlayerPrefs.SetInt("lefthand", 1);
		} else {
			PlayerPrefs.SetInt("lefthand", 0);
		}
		myGui.UpdateLeftMode();
	}

	public void onClick_Resume () {
		askForPause ();
	}
	public void onClick_RetryingMission () {
		// Called from the open dialog, where Step is 3, so askForPause resumes play before the
		// mission manager acts.
		askForPause();
		Config.myMissionManager.onClickRetryingMission();
	}
	public void onClick_Retry () {
		askForPause();
		Config.myMissionManager.onClickAbortMission();
	}
	public void onClick_Garage () {
		// timeScale is global and survives LoadScene, and pausing set it to 0, so it must go back
		// to 1 or the next scene starts frozen.
		Time.timeScale = 1;
		SceneManager.LoadScene("Garage");
	}
	public void onClick_Home () {
		Time.timeScale= 1;
		SceneManager.LoadScene("Menu");
	}

	public void onClick_Quality () {
		float tmpQuality = sliderQuality.value;

		// The slider is split into thirds. For example 0.2 gives low (Quality -1, SetQuality 0),
		// 0.5 gives the middle setting (0, 0.5) and 0.8 gives high (1, 1).
		if (tmpQuality < 0.33333334f) {
			Config.Quality = -1;
			myQuality.SetQuality(0f);
			PlayerPrefs.SetInt("quality", Config.Quality);
			PlayerPrefs.Save();
			textQuality.text = "质 量：低";
		}
		else if(tmpQuality > 0.66666672f) {
			Config.Quality = 1;
			myQuality.SetQuality(1f);
			PlayerPrefs.SetInt("quality", Config.Quality);
			PlayerPrefs.Save();
			textQuality.text = "质 量：高";
		} else {
			Config.Quality = 0;
			myQuality.SetQuality(0.5f);
			PlayerPrefs.SetInt("quality", Config.Quality);
			PlayerPrefs.Save();
			textQuality.text = "质 量：正 常";
		}
	}

	public void askForPause () {
		// Steps 2 and 6 only pause audio and open no dialog. Steps 8 to 10 ignore the request. Any
		// other step toggles: it pauses unless it is already 3, and resumes if it is.
		if (Config.Step == 2 || Config.Step == 6) {
			AudioListener.pause = true;
		} else if (Config.Step == 8 || Config.Step == 9 || Config.Step == 10) {
			
		} else {
			if (Config.Step != 3) {
				// Lock !
				Config.LastStep = Config.Step;
				Config.Step = 3;
				allControl.SetActive(false);
				Config.showGUI = false;
				Time.timeScale = 0;
				AudioListener.pause = true;
				InitPauseDiag();
				
				GetComponentInParent<ManageDialog>().showPause(true);
				// Init ads i6
				
				i6Ads = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
				
				// The ad is a square of 200 px scaled by WidthRatio, 6 px (scaled) from the left
				// edge and vertically centred. With ratio 1.5 and a screen height of 1080, the
				// size is 300 and y is 540 - 150 = 390.
				float i6adssize = 200f * Config.WidthRatio;
				i6Ads.pixelInset = new Rect(6 * Config.WidthRatio, Screen.height / 2f - i6adssize/2, i6adssize, i6adssize);
				IASi6.SetActive(true);

				if (AdManager.instance != null) {
					AdManager.instance.GamePause();
				}
			} else {
				allControl.SetActive(true);
				Config.showGUI = true;
				Time.timeScale = 1;
				// When everything is muted, audio stays paused after resuming.
				if (!Config.muteAll) {
					AudioListener.pause = false;
				}
				Config.Step = Config.LastStep;
				// A saved step of 7 is not restored as is; play resumes in step 0 instead.
				if (Config.Step == 7) {
					Config.Step = 0;
				}
				
				GetComponentInParent<ManageDialog>().showPause(false);
				IASi6.SetActive(false);
			}
		}
	}
}
