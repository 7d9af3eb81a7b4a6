/*
 * Awake registers this as Config.myToast and hides it. Each message stays visible for 4 seconds
 * and then hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
	private float count;
	
	private Text toastText;
	
	void Awake()
	{
		toastText = gameObject.GetComponentInChildren<Text>();
		Config.myToast = this;
		gameObject.SetActive(false);
		count = 0;
	}
	
	void Update()
	{
		if(count > 0)
		{
			count -= Time.deltaTime;
			if(count <= 0)
			{
				count = 0;
				gameObject.SetActive(false);
			}
		}
	}
	
	public void showToast(string msg)
	{
		// Calling this again while a message is shown replaces the text and restarts the full 4
		// seconds.
		count = 4;
		toastText.text = msg;
		gameObject.SetActive(true);
	}
}
