/*
 * Plays an achievement celebration: music starts at once, then each of three fireworks is
 * restarted twice on a timed schedule, and the object destroys itself after 12 seconds. Its
 * buttons either close it early or load the Garage scene. When destroyed, it asks the GuiManager's
 * ManageDialog to hide the achievement.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Achievement : MonoBehaviour {

	public GameObject Firework1;
	public GameObject Firework2;
	public GameObject Firework3;
	void Start () {
		Invoke("PlayMusic",0f);
		Invoke("ActiveF1",0.2f);
		Invoke("ActiveF2",0.5f);
		Invoke("ActiveF3",0.8f);

		Invoke("ActiveF1",1.2f);
		Invoke("ActiveF2",1.5f);
		Invoke("ActiveF3",1.8f);

		Destroy(this.gameObject,12f);
	}
	
	void PlayMusic(){
		this.GetComponent<AudioSource>().Play();
	}
	
	void ActiveF1(){
		Firework1.SetActive(false);
		Firework1.SetActive(true);
	}
	
	void ActiveF2(){
		Firework2.SetActive(false);
		Firework2.SetActive(true);
	}
	
	void ActiveF3(){
		Firework3.SetActive(false);
		Firework3.SetActive(true);
	}


	public void RetourBT(){
        Destroy(this.gameObject);
    }

	public void GarageBT(){
		SceneManager.LoadScene ("Garage");
	}

	void OnDestroy(){
        // Gone already when the scene unloads or the application quits.
        GameObject tmpG = GameObject.Find("GuiManager");
        if (tmpG == null) return;
        ManageDialog tmpD = (ManageDialog)tmpG.GetComponent(typeof(ManageDialog));
        tmpD.hideAchievment();
    }
}
