using UnityEngine;
using System;

public enum FlareType { Negative, Positive }
public enum Axis {X,Y,XY};

[System.Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval = 0.5F;
	
	private float accum  = 0; // FPS accumulated over the interval
	
	private int   frames = 0; // Frames drawn over the interval
	
	private float timeleft; // Left time for current interval
	public virtual void  Start ()
	{
		// Without a GUIText the component disables itself and does nothing.
		if(!GetComponent<GUIText>()) {
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	
	public virtual void  Update ()
	{       
		timeleft -= Time.deltaTime;
		// Averages per-frame rates scaled by timeScale; 30 frames at 60 fps over 0.5 seconds show
		// 60.00.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
	
	public virtual void  Main (){}
}
