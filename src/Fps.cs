/*
 * Counts frames in one-second windows. After repeated low rates during play, it pauses the game
 * and shows a low-FPS dialog whose buttons resume it, one of them also lowering quality.
 */
using UnityEngine;

public class Fps : MonoBehaviour {

	private float lastTime;
	private int nbFPS;

	private int currentFPS = 0;
	private ManageQuality myQuality;

	private int countLowFps = 0;


	void Start () {
		myQuality = (ManageQuality)GameObject.Find ("Fps").GetComponent(typeof (ManageQuality));
		countLowFps = 0;

		lastTime = Time.time;
		nbFPS = 0;
	}


	void Update () {
		if (Time.time - lastTime >= 1.0f) {

			// The count is never reset, so eleven low seconds in total, not in a row, trigger the
			// dialog; setting Quality to -1 also turns this check off.
			if( Config.checkLowFps && currentFPS < Config.constLowFps && Config.Step == 1 && Config.Quality > -1){
				countLowFps++;
				if (countLowFps > 10) {
					Config.checkLowFps = false;
					int nb = PlayerPrefs.GetInt ("checklowfps", 0);
					PlayerPrefs.SetInt ("checklowfps", nb + 1);
					PlayerPrefs.Save ();
					ShowCheckFpsDialog ();
				}
			}
			lastTime = Time.time;
			nbFPS = currentFPS;
			currentFPS = 0;
		} else {
			currentFPS++;
		}
	}

	void ShowCheckFpsDialog(){
		GameObject.Find ("GuiManager").GetComponent<ManageDialog> ().showPauseLowFps (true);
		// Step 33 together with timeScale 0 freezes the game while the dialog is shown; hiding it
		// sets Step to 5 rather than back to 1.
		Config.Step = 33;
		Config.AllControl.SetActive (false);
		Config.showGUI = false;
		AudioListener.pause = true;
		Time.timeScale = 0;
	}


	void HideCheckFpsDialog(){
		GameObject.Find ("GuiManager").GetComponent<ManageDialog> ().showPauseLowFps (false);
		Config.Step = 5;
		Config.AllControl.SetActive (true);
		Config.showGUI = true;
		if(!Config.muteAll)
			AudioListener.pause = false;
		Time.timeScale = 1;
	}




	public void onClick_FpsIncreasePerf(){
		Config.Quality = -1;
		myQuality.SetQuality (0f);
		HideCheckFpsDialog ();
	}

	public void onClick_FpsNo(){
		HideCheckFpsDialog ();
	}
}
