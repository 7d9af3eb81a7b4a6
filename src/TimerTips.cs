/*
 * Keeps one instance alive across scene loads. While the tp object is hidden, it adds up frame
 * time, and after 60 seconds it shows tp and calls Tips on the current Android activity.
 */
using UnityEngine;

public class TimerTips : MonoBehaviour {

	public static TimerTips Instance = null;

	public GameObject tp;
	private float ttime;
	private bool hiding = true;


	void Start () {
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (hiding) {
			ttime +=  Time.deltaTime;
			// Time2Tips sets hiding to false, so the else branch keeps the count at zero until
			// hidingTips is called and a fresh 60 seconds begins.
			if (ttime >= 60) {
				Time2Tips ();
				ttime = 0;
			}
		} else {
			ttime = 0;
		}
	}
	public void hidingTips(){
		tp.SetActive (false);
		hiding = true;
	}

	public void Time2Tips(){
		tp.SetActive (true);
		hiding = false;
		Debug.Log("休息一下。");

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("Tips");
			}
		}
	}
}
