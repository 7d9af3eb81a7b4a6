/*
 * Counts down only while the tips object is hidden; at zero it shows the object, calls AdManager
 * when present, and resets to 60 seconds.
 */
using UnityEngine;

public class TimeTips : MonoBehaviour {
    public GameObject tipsGameObject;
    public float tipsTime = 1 * 60;


	// Update is called once per frame
	void Update () {
		if(tipsTime <= 0)
        {
            tipsGameObject.SetActive(true);
            if (AdManager.instance != null)
                AdManager.instance.BtnClick();
            tipsTime = 1 * 60;
        }
		else if(!tipsGameObject.activeSelf)
		tipsTime -= Time.deltaTime;
	}
}
