/*
 * Each time the menu opens, the rate button is enabled only if the already_rate pref is 0 or
 * unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyMenu : MonoBehaviour {

	public Button RatePanel;

	void OnEnable(){
		if(PlayerPrefs.GetInt("already_rate",0)==0){
			
			RatePanel.interactable=true;
		}else{
			RatePanel.interactable=false;
		}
		
	}

}
