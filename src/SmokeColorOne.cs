using UnityEngine;
using UnityEngine.UI;

public class SmokeColorOne : MonoBehaviour
{
	public int ID;
	public int CoinNeeded;
	public Color SmokeColor = Color.white;
	public GameObject goPrice;
	public Text txtPrice;

	public void RefreshUI()
	{
		if(isAvailable())
		{
			goPrice.SetActive(false);
		}
		else
		{
			goPrice.SetActive(true);
		}
		
		txtPrice.text = CoinNeeded.ToString();	
	}
	
	public bool isAvailable()
	{
		// Free colours (CoinNeeded 0) are always available; others need the "iap-smokecolor"+ID
		// flag that SmokeMenu sets on unlock.
		return ((CoinNeeded == 0) || (PlayerPrefs.GetInt("iap-smokecolor"+ID,0) != 0));
	}
}
