/*
 * Runs a garage menu of smoke colours. Clicking a row either applies an unlocked colour or
 * previews a locked one and moves the unlock and buy buttons level with that row. SelectedColor
 * carries the clicked index from OnClickColor to OnClickUnlockBT, so unlocking always acts on the
 * last row clicked. SaveColor writes the chosen colour to PlayerPrefs as three floats, with no
 * alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmokeMenu : MonoBehaviour {
	public CamGarage myGarage;
	public SmokeColorOne[] allColors;
	public GameObject UnlockBT;
	public GameObject BuyBT;
	public int SelectedColor;


	void OnEnable () {
		RefreshUI();
	}

	void RefreshUI () {
		foreach (SmokeColorOne m in allColors) {
			m.RefreshUI();
		}
		UnlockBT.SetActive(false);
		BuyBT.SetActive(false);
	}

	public void OnClickColor (int i) {
		SelectedColor = i;
		myGarage.audioClic.Play();
		// A preview on the garage leaves Config.COLORSMOKE unchanged; only SaveColor changes it.
		if (allColors[i].isAvailable()) {
			SaveColor();
			myGarage.ChangeSmokeColor(Config.COLORSMOKE);
		}
		else {
			UnlockBT.SetActive(true);
			BuyBT.SetActive(true);

			// Only y is copied, so each button keeps its own x and z.
			Vector3 bt = UnlockBT.GetComponent<RectTransform>().position;
			bt.y = allColors[i].GetComponent<RectTransform>().position.y;
			UnlockBT.GetComponent<RectTransform>().position = bt;

			bt = BuyBT.GetComponent<RectTransform>().position;
			bt.y = allColors[i].GetComponent<RectTransform>().position.y;
			BuyBT.GetComponent<RectTransform>().position = bt;

			myGarage.ChangeSmokeColor(allColors[i].SmokeColor);
		}
	}

	public void OnClickUnlockBT () {
		myGarage.audioClic.Play();
		int coins = allColors[SelectedColor].CoinNeeded;
		// An equal balance is enough: 500 coins buy a 500-coin colour and leave 0.
		if (Config.COINS >= coins) {
			Config.COINS -= coins;
			myGarage.RefreshCoinUI();
			PlayerPrefs.SetInt("coins", Config.COINS);
			allColors[SelectedColor].RefreshUI();
			PlayerPrefs.SetInt("iap-smokecolor"+allColors[SelectedColor].ID.ToString(), 1);
			SaveColor();
			RefreshUI();
			
			Config.myToast.showToast("解锁成功 !");
		}
		else {
			Config.myToast.showToast("你没有足够的金币");
		}
	}

	private void SaveColor () {
		UnlockBT.SetActive(false);
		BuyBT.SetActive(false);
		
		Config.COLORSMOKE = allColors[SelectedColor].SmokeColor;
		PlayerPrefs.SetFloat("smokecolor-r", Config.COLORSMOKE.r);
		PlayerPrefs.SetFloat("smokecolor-g", Config.COLORSMOKE.g);
		PlayerPrefs.SetFloat("smokecolor-b", Config.COLORSMOKE.b);
		PlayerPrefs.Save();
	}
}
