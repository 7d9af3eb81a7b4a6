/*
 * Runs a mission whose objective counts up to five animals. Start resets the shared Config scores,
 * finds every WolfOne under the Mission object and posts the objective text. Update, in steps 1
 * and 5, tracks the nearest remaining animal for the beacon and score and prompts nearby ones.
 * OneMore and TouchObject are the callbacks for progress and hurts; once every animal is out,
 * OneMore sets the stars and missionEnd wins 3.5 seconds later. Config.currentMISSION.opt1 picks
 * the wording: 1 for wolves, anything else for sheep.
 */
using UnityEngine;

public class BirdExt : MonoBehaviour {
	//C'est le manager général de la mission
	
	Write myWrite;
	
	public bool isFinished;
	float mytime;
	
	WolfOne[] allChildren;
	
	Transform myHover;
	
	ManageMission manageMission;
	
	public AudioSource audioHurt;
	
	public AudioSource audioOk;
	
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	
	public AudioClip succes;
	
	int nbWolfFind=0;
	
	// Use this for initialization
	void Start () {
		Config.winScore="0";
		Config.currentScore=0;
		Config.currentScore2=0;
		
		isFinished=false;
		nbWolfFind=0;
		
		myWrite=(Write) GameObject.Find("Main Camera").GetComponent(typeof(Write));
		
		
		
		allChildren=GameObject.Find("Mission").GetComponentsInChildren<WolfOne>();
		
		myHover=GameObject.Find("Player").transform;
		
		manageMission=GameObject.Find("Missions").GetComponent<ManageMission>();
		
		if(Config.currentMISSION.opt1==1){
			myWrite.ecrireTopLeft("Find and frightens the 5 wolves : "+nbWolfFind.ToString()+" / 5",0,true);
		}else{
			myWrite.ecrireTopLeft("Find and bring back the 5 sheep : "+nbWolfFind.ToString()+" / 5",0,true);
		}
		
		Invoke("PlayWolf",2);
		
	}
	
	/// <summary>
	/// Plays the ambient sound and reschedules itself after 7 plus Utils.nbRandom(5) seconds. The
	/// chain stops for good once the mission is finished or the step is neither 1 nor 5. Only when
	/// opt1 is 2 is a random clip picked; otherwise the clip already on the AudioSource is used.
	/// </summary>
	void PlayWolf(){
		
		if(Config.Step==1 || Config.Step==5){
			if(!isFinished){
				
				if(Config.currentMISSION.opt1==2){
					int aR=Utils.nbRandom(3);
					if(aR==0){
						GetComponent<AudioSource>().clip=clip1;
					}else if(aR==1){
						GetComponent<AudioSource>().clip=clip2;
					}else{
						GetComponent<AudioSource>().clip=clip3;
					}
				}
				
				GetComponent<AudioSource>().Play();
				
				Invoke("PlayWolf",7+Utils.nbRandom(5));
			}
		}
	}
	
	/// <summary>
	/// Starts at 1 so the beacon target is set on the first frame, then once per second.
	/// </summary>
	float refreshDist=1f;
	
	// Update is called once per frame
	void Update () {
		if(Config.Step ==1 || Config.Step==5 ){
			
			if(!isFinished){
				
				bool doit=false;
				refreshDist+=Time.deltaTime;
				if(refreshDist>=1){
					refreshDist=0;
					doit=true;
				}
				
				float aMin=1000;
				float aMinBeacon=1000;
				
				// Only animals neither out nor almost out are counted. The beacon moves whenever
				// an animal is closer than any earlier one in this pass, so its last move points
				// to the nearest. Within 10 units an animal is sent to its next check, and within
				// 25 it is told to attack.
				foreach(WolfOne aWolf in allChildren){
					if(!aWolf.isOut && !aWolf.isAlmostOut){
						float aDist=Vector3.Distance(myHover.position,aWolf.transform.position);
						if(aDist<aMin){
							aMin=aDist;
						}
						if(doit && !aWolf.isAlmostOut && aDist<aMinBeacon){
							aMinBeacon=aDist;
							myWrite.changeBeacon(aWolf.transform);
						}
						if(aDist<10){
							aWolf.GoNextCheck();
						}else if(aDist<25){
							aWolf.Attack();
						}
					}
				}
				
				Config.currentScore2=aMin/1.8f;
				
				// Step 5 keeps the animals reacting but does not advance the mission clock or
				// winScore.
				if(Config.Step==5)return;
				
				mytime+=Time.deltaTime;
				
				Config.winScore=mytime.ToString("F1");
			}
		}
	}
	
	/// <summary>
	/// Counts hurt animals in currentScore, which the star rating below treats as a penalty.
	/// </summary>
	public void TouchObject(){
		
		if(Config.Step == 1 && !isFinished){
			if(Config.currentMISSION.opt1==1){
				myWrite.ecrireTopLeft("You have hurt a wolf !",1,true);
			}else{
				myWrite.ecrireTopLeft("You have hurt a sheep !",1,true);
			}
			audioHurt.Play();
			Config.currentScore++;
		}
	}
	
	/// <summary>
	/// The finish test needs isOut on every animal, not just the counter. Wolf variant: a rounded
	/// time at or under star2 gives 3 stars with no hurts, 2 with some, else 1. Sheep variant: a
	/// hurt count at or under star3 gives 3, at or under star2 gives 2. Example: 1 hurt with star3
	/// 0 and star2 2 gives 2 stars.
	/// </summary>
	public void OneMore(){
		
		bool isOk=true;
		
		nbWolfFind++;
		
		if(Config.currentMISSION.opt1==1){
			myWrite.ecrireTopLeft("Find and frightens the 5 wolves : "+nbWolfFind.ToString()+" / 5",0,true);
		}else{
			myWrite.ecrireTopLeft("Find and bring back the 5 sheep : "+nbWolfFind.ToString()+" / 5",0,true);
		}
		
		foreach(WolfOne aWolf in allChildren){
			if(!aWolf.isOut){
				isOk=false;
				break;
			}
		}
		if(isOk && !isFinished){
			audioOk.clip=succes;
			audioOk.Play();
			
			isFinished=true;
			Config.currentScore2=-1;
			
			if(Config.currentMISSION.opt1==1){
				myWrite.ecrireTopLeft("Good !! The Wolfs have left the property",2,false);
				
				// Time is rounded to tenths before comparing, so 42.36 becomes 42.4.
				float aR=Mathf.Round(mytime*10)/10;
				
				if(aR<=Config.currentMISSION.star2 && Config.currentScore==0){
					Config.winNbStar=3;
				}else if(aR<=Config.currentMISSION.star2){
					Config.winNbStar=2;
				}else{
					Config.winNbStar=1;
				}
				Config.winScore=aR.ToString("F1");
			}else{
				myWrite.ecrireTopLeft("Good !! The Sheep are in the farm",2,false);
				
				float aR=Config.currentScore;
				
				if(aR<=Config.currentMISSION.star3){
					Config.winNbStar=3;
				}else if(aR<=Config.currentMISSION.star2){
					Config.winNbStar=2;
				}else{
					Config.winNbStar=1;
				}
				Config.winScore=aR.ToString();
			}
			
			
			Invoke("missionEnd",3.5f);
			
		}else{
			audioOk.Play();
		}
		
	}
	
	/// <summary>
	/// Skips the win if the step changed during the 3.5 second delay.
	/// </summary>
	void missionEnd(){
		
		if(Config.Step != 1)return;
		
		manageMission.WinMission();
	}
	
}
