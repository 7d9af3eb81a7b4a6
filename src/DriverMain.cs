/*
 * Counts driving violations in Config.currentScore while Config.Step is 1. A violation is either
 * speeding over the limit, 100 in the city and 150 outside, or a car-damage event. After each
 * violation, a cooldown of TimeViolation seconds must pass before another counts. Reaching
 * MaxViolation fails the mission through ManageMission, and MissionOK turns a lower count into
 * more stars.
 */
using UnityEngine;

public class DriverMain : MonoBehaviour
{
	Write myWrite;
	ManageMission manageMission;
	
	public bool isFinnished=false; 

	CarPhysics myCar;
	float currentmaxspeedM=90;

    public float TimeViolation=3;
	float waitBeforeNextViolation=0;
	
	public int MaxViolation=8;

   
	
	
	void Start () 
	{
		myCar=Config.MyPlayer.carPhysics;
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission=GameObject.Find("Missions").GetComponent<ManageMission>();
		myWrite.InstructionMsg("嘿，你现在是大老板的正式司机了。不要违规，不要跑得太快或损坏汽车！", 10, 0.5f);
		myWrite.ecrireTopLeft("城市速度100公里/小时-否则为150公里/小时 \n 转到GPS位置",0,true);
		Config.winScore="0";
		Config.currentScore=0;
	}
    void OnEnable()
    {
        // Subscribes to the car's damage event while enabled, and OnDisable unsubscribes the same
        // handler.
        Config.MyPlayer.carPhysics.GetCarDamageFunc += GetCarDamage;
    }

    void OnDisable()
    {
        Config.MyPlayer.carPhysics.GetCarDamageFunc -= GetCarDamage;
    }

    public void GetCarDamage()
    {
        // Damage counts only when no cooldown is running, so speeding and damage share one
        // cooldown.
        if (Config.Step == 1 && !isFinnished && waitBeforeNextViolation == 0)
        {
            waitBeforeNextViolation = TimeViolation;
            Config.currentScore++;
            GetComponent<AudioSource>().PlayDelayed(1);
        }
    }
	
	void Update()
	{
		if(myCar.isInCity)
		 {
		 	currentmaxspeedM=100;
		 }
		 else
		 {
		 	currentmaxspeedM=150;
		 }
		// Publishes the current limit in currentScore2 every frame, even outside step 1.
		Config.currentScore2=currentmaxspeedM;

		 if(Config.Step!=1 || isFinnished)
		 {
		 	return;
		 }
		 
		 

		 // With the default 3 s cooldown, a car held over the limit logs about one violation every
		 // 3 seconds rather than one every frame.
		 if(waitBeforeNextViolation>0)
		 {
		 	waitBeforeNextViolation-=Time.deltaTime;
		 	if(waitBeforeNextViolation<0)
		 	{
		 		waitBeforeNextViolation=0;
		 	}
		 }
		 else if(myCar.Speed*Config.SpeedAdjust>currentmaxspeedM)
		 {
		 	Config.currentScore+=1;
		 	GetComponent<AudioSource>().Play();
		 	waitBeforeNextViolation=TimeViolation;
		 }
		 
		 // With the default MaxViolation of 8, the eighth violation fails the mission, and
		 // isFinnished then stops all further counting.
		 if(Config.currentScore>=MaxViolation)
		 {
		 	missionFailed();
		 }
		
	}


    void missionFailed()
    {
        isFinnished = true;
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "你犯了 " + MaxViolation + " 行为";
        manageMission.LostMission();
    }
	
	public void MissionOK()
	{
		if(Config.Step!=1 || isFinnished)
		 {
		 	return;
		 }
		 isFinnished=true;
		 
		float scoreTo=Config.currentScore;
		
		// Fewer violations give more stars: at most star3 gives three, and at most star2 gives
		// two.
		if(scoreTo<=Config.currentMISSION.star3)
		{
			Config.winNbStar=3;
		}
		else if(scoreTo<=Config.currentMISSION.star2)
		{
			Config.winNbStar=2;
		}
		else
		{
			Config.winNbStar=1;
		}
		 // "F0" writes the score with no decimal places.
		 Config.winScore=scoreTo.ToString("F0");
		
		
	}
	
}
