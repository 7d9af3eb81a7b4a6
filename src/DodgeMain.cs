/*
 * Runs a bridge mission in which the score is the number of distinct AI cars hit during step 1.
 * Each new hit spawns an explosion and plays a sound. MissionOK or MissionFailed, whichever comes
 * first, ends the mission through ManageMission, and isFinish blocks the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class DodgeMain : MonoBehaviour 
{
	
	Write myWrite;
	
	public Transform balloonExplode;
	string Msg1="Go to the end of the bridge";
	ManageMission manageMission;
	
	
	List<AIMain>aicars=new List<AIMain>();
	
	bool isFinish=false;
	
	void Start()
	{
		Config.currentScore=0;
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission=GameObject.Find("Missions").GetComponent<ManageMission>();
		myWrite.ecrireTopLeft(Msg1,0,true);
	}
	
	
	
	
	void Update()
	{
		if(Config.Step==1)
		{
			// Re-reads the list size each frame, so the score equals the number of distinct cars
			// hit so far.
			Config.currentScore=aicars.Count;		
		}
	}
	public void CollisionAi(AIMain aicar)
	{
		// The Contains check means repeated collisions with the same car count once.
		if(Config.Step==1 && !aicars.Contains(aicar))
		{
			aicars.Add(aicar);
			Instantiate(this.balloonExplode, aicar.transform.position+Vector3.up*2.0f,aicar.transform.rotation);
			GetComponent<AudioSource>().Play();
		}
	}
	
	
	public void MissionOK()
	{
		if(isFinish)
		{
			return;
		}
		isFinish=true;
		float scoreTo=Mathf.Round(Config.currentScore);		
		 // Fewer hits is better. If star3 were 1 and star2 3, then 2 hits would give two stars and
		 // 4 hits one star.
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
		
		
		Config.winScore=scoreTo.ToString();
		manageMission.WinMission();	
	}
	public void MissionFailed()
	{
		if(isFinish)
		{
			return;
		}
		isFinish=true;
		// Sets the failure text before LostMission so the failure screen can show it.
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="Don't fall from the bridge !";
		manageMission.LostMission();	
	}	
	
}
