/*
 * Runs a collection mission. Start resets the scores, shows the objective and starts a camera
 * intro with the controls hidden, and an instruction appears after two seconds. Update ends the
 * intro on a click or Escape once five seconds have passed. Child ParcoursStar triggers call
 * getStar to count pickups, and MissionOK turns that count into stars and winScore.
 */
using UnityEngine;

public class ParcoursMain : MonoBehaviour
{
	Write myWrite;
	public GameObject ActiveThisone;
	CameraMove myCameraMove;
	public Transform CameraFirstPos;
	public Transform CameraFirstLook;

	public GameObject EndMission;
	public bool StepIntro=true;
	float count;

    void Awake() {
		myWrite = (Write)GameObject.Find ("Main Camera").GetComponent (typeof(Write));
		// ActiveThisone is optional; when it is set, it is activated on Awake.
		if(ActiveThisone){ ActiveThisone.SetActive(true) ; }
		myCameraMove = (CameraMove)GameObject.Find ("Main Camera").GetComponent (typeof(CameraMove));
	}

	//--------
	void Start () {
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
        myWrite.ecrireTopLeft("Go into the building",0,true);

		StartCameraIntro();
		Invoke("IntroMessage",2);
	}
	
	//---------------------------------
	void IntroMessage() {
		myWrite.InstructionMsg("你好，一栋楼里有两个钱袋。把你的车开走，把钱拿回来.",0,0.5f);
	}

	//--------------------
	void StartCameraIntro() {
		myCameraMove.DecrocheAndGo(CameraFirstPos.position,CameraFirstLook.position, CameraFirstPos.right);
		Config.AllControl.SetActive (false);
		// The end-of-mission object stays hidden during the intro and is turned back on when
		// Update ends it.
		EndMission.gameObject.SetActive(false);
	}

	//----------------
	void Update(){
		if (StepIntro) {
			count+=Time.deltaTime;
			// Input is ignored during the first five seconds of the intro.
			if(count>5){
				if (Input.GetMouseButtonDown (0) || Input.GetKeyDown (KeyCode.Escape)) {
					StepIntro=false;
					myWrite.InstructionEnd();
					myCameraMove.StopDecroche(true);
					Config.AllControl.SetActive (true);
					EndMission.gameObject.SetActive(true);
				}
			}
		}
	}


	
	//---------------------------------
	public void MissionOK() {
        // Example: with star3 2 and star2 1, one pickup gives 2 stars, and zero pickups still give
        // 1 star.
        if (Config.currentScore >= Config.currentMISSION.star3)
            Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2)
            Config.winNbStar = 2;
        else
            Config.winNbStar = 1;
        Config.winScore = Config.currentScore.ToString();
	}

	public void getStar(){
		GetComponent<AudioSource>().Play();
		Config.currentScore++;
	}
}
