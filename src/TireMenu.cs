/*
 * Handles tire choice in the garage. Clicking a free or already unlocked tire saves it at once.
 * Clicking a locked tire previews it on the car and lines up the unlock and buy buttons with its
 * row. The unlock button uses SelectedTire, so OnClickTire must run first.
 */
using UnityEngine;

public class TireMenu : MonoBehaviour
{
	public CamGarage myGarage;
	public TireOne[] allTires;
	public GameObject UnlockBT;
	public GameObject BuyBT;
	public int SelectedTire;
	
	void OnEnable()
	{
		RefreshUI();
	}
	
	void RefreshUI()
	{
		foreach(TireOne px in allTires)
		{
			px.RefreshUI();
		}	
		
		UnlockBT.SetActive(false);
		BuyBT.SetActive(false);
	}
	
	public void OnClickTire(int i)
	{
		SelectedTire = i;
		myGarage.audioClic.Play();		
		if(allTires[i].isAvailable())
		{	
			SaveTire();
			// SaveTire has just set Config.TIRE to the clicked tire's ID, so this applies the
			// saved choice.
			myGarage.ChangeTire(Config.TIRE);
		}
		else
		{
			UnlockBT.SetActive(true);
			BuyBT.SetActive(true);	
			
			// positino du boutons
			Vector3 v = UnlockBT.GetComponent<RectTransform>().position;
			// Only the y value is copied, so each button keeps its own x and lines up with the
			// clicked tire's row.
			v.y = allTires[i].GetComponent<RectTransform>().position.y;
			UnlockBT.GetComponent<RectTransform>().position = v;
			v = BuyBT.GetComponent<RectTransform>().position;
			v.y = allTires[i].GetComponent<RectTransform>().position.y;
			BuyBT.GetComponent<RectTransform>().position = v;
			// The locked tire is only shown here; Config.TIRE and the saved "tire" value stay as
			// they were.
			myGarage.ChangeTire(allTires[i].ID);
		}		
			
			
			
	}
	
	public void OnClickUnlockBT()
	{
		myGarage.audioClic.Play();		
		int n = allTires[SelectedTire].CoinNeeded;
		// With 500 coins and a tire needing 300, the coin count drops to 200 and is saved.
		if(Config.COINS >= n)
		{
			Config.COINS -= n;
			myGarage.RefreshCoinUI();
			PlayerPrefs.SetInt("coins",Config.COINS);
			allTires[SelectedTire].RefreshUI();
			// TireOne.isAvailable reads this key, so the tire counts as unlocked from now on.
			PlayerPrefs.SetInt("iap-tire"+allTires[SelectedTire].ID,1);
			SaveTire();
			RefreshUI();
			Config.myToast.showToast("轮胎解锁");
		}
		else
		{
			Config.myToast.showToast("您没有足够的金币");
		}		
	}
	
	void SaveTire()
	{
		UnlockBT.SetActive(false);
		BuyBT.SetActive(false);
		
		Config.TIRE = allTires[SelectedTire].ID;
		PlayerPrefs.SetInt("tire",Config.TIRE);
		PlayerPrefs.Save();		
	}
	
}
