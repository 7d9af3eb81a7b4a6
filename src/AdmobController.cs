/*
 * Every ad method here does nothing, and both query methods return true regardless of state, so
 * callers always see an interstitial as loaded.
 */
using UnityEngine;

public class AdmobController : MonoBehaviour {

	private AndroidJavaObject jo;
	public string NameID = "DRIVERCITYgp";
	public string BannerID = "YOUR_ADMOB_BANNER_ID";
	public string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    public string TestDevice = "YOUR_TEST_DEVICE_ID";
   
	void Awake(){
    }


	public void reloadAd(){
	}
	
	public void killAd(){
	}
	
	public void showAd(){
	}
	public void hideAd(){
	}

	
	public void pauseAd(){
	}
	
	public void resumeAd(){
	}
	
	public bool isInterstitielLoaded(){
        return true;
    }
	
	public bool isAdMini(){
        return true;
    }
	
	public void showInterstitial(){
	}
	
	public void loadInterstitial(){
    }
	
	private void ReloadIntAdmob(){
	}
}
