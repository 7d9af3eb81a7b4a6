/*
 * A tire is available if it costs no coins or its "iap-tire" flag for its ID is nonzero. RefreshUI
 * shows the price only for locked tires.
 */
using UnityEngine;
using UnityEngine.UI;

public class TireOne : MonoBehaviour
{
	public int ID;
	public int CoinNeeded;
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
		return ((CoinNeeded == 0) || (PlayerPrefs.GetInt("iap-tire"+ID,0) != 0));
	}
}
