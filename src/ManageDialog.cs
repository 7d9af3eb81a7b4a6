/*
 * Switches the dialog panels under one shared Canvas. When its flag is true, each show method
 * turns on Canvas and its own panel; when false, it turns both off. In both cases it deactivates
 * every other panel, so at most one panel is active after a call. CanvasDrift is set to the
 * opposite of the flag, so it shows only while no dialog is open.
 */
using UnityEngine;

public class ManageDialog : MonoBehaviour {

	public GameObject Canvas;
	public GameObject CanvasDrift;
	public GameObject PauseUI;
	public GameObject WinUI;
	public GameObject LostUI;
	public GameObject LoadingMission;
	public GameObject PauseLowFpsUI;
	public GameObject MissionsUI;
	public bool activeAchievement;
	
	void Awake () {
		CanvasDrift.SetActive(true);
	}

	public void showPause(bool yes){
		if(yes){
			Canvas.SetActive(true);
			PauseUI.SetActive(true);
		}else{
			Canvas.SetActive(false);
			PauseUI.SetActive(false);
		}
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		LoadingMission.SetActive(false);
		PauseLowFpsUI.SetActive(false);
		MissionsUI.SetActive(false);
		// Hiding any panel also hides Canvas, whichever panel was shown last.
		CanvasDrift.SetActive(!yes);
	}
	
	public void showLoadingMission(bool yes){
		if(yes){
			Canvas.SetActive(true);
			LoadingMission.SetActive(true);
			// The null check lets the loading dialog work in scenes without an AdManager.
			if(AdManager.instance!=null){
				AdManager.instance.GamePause();
			}
		}else{
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
		PauseLowFpsUI.SetActive(false);
		MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);
	}

	public void showWin(bool yes){
		if(yes){ 
			Canvas.SetActive(true);
			WinUI.SetActive(true);
		}else{
			Canvas.SetActive(false);
			WinUI.SetActive(false);
		}
		LoadingMission.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
		PauseLowFpsUI.SetActive(false);
		MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);
	}

	public void showLost(bool yes){
		if(yes){ 
			Canvas.SetActive(true);
			LostUI.SetActive(true);
		}else{
			Canvas.SetActive(false);
			LostUI.SetActive(false);
		}
		LoadingMission.SetActive(false);
		WinUI.SetActive(false);
		PauseUI.SetActive(false);
		PauseLowFpsUI.SetActive(false);
		MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);
	}

	public void showPauseLowFps(bool yes){
		if(yes){ 
			Canvas.SetActive(true);
			PauseLowFpsUI.SetActive(true);
		}else{
			Canvas.SetActive(false);
			PauseLowFpsUI.SetActive(false);
		}
		LoadingMission.SetActive(false);
		WinUI.SetActive(false);
		PauseUI.SetActive(false);
		LostUI.SetActive(false);
		MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);
	}
	public void showMissions(bool yes){
		if(yes){ 
			Canvas.SetActive(true);
			MissionsUI.SetActive(true);
		}else{
			Canvas.SetActive(false);
			MissionsUI.SetActive(false);
		}
		LoadingMission.SetActive(false);
		WinUI.SetActive(false);
		PauseUI.SetActive(false);
		PauseLowFpsUI.SetActive(false);
		LostUI.SetActive(false);
		CanvasDrift.SetActive(!yes);
	}
	
	/// <summary>
	/// Spawns the Achievement prefab after 3 seconds. activeAchievement stays true from the spawn
	/// until hideAchievment is called.
	/// </summary>
	public void showAchievement(){
		Invoke("ShowAchievmentNow",3);
	}

	void ShowAchievmentNow() {
		activeAchievement = true;
		Instantiate(Resources.Load("Achievement"));
	}
	public void hideAchievment(){
		activeAchievement = false;
	}
}
