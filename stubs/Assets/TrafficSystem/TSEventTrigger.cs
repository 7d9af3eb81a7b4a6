// Replacement for the traffic-system asset's event trigger base: a scene trigger that takes over the car heading for a lane point.
using System;
using UnityEngine;

public abstract class TSEventTrigger : MonoBehaviour
{
	[Serializable]
	public class TSPointReference
	{
		public int lane;
		public int connector = -1;
		public int point;
	}

	public TSPointReference startingPoint = new TSPointReference();
	public bool spawnCarOnStartingPoint;
	public TSTrafficAI tAI;
	public TSNavigation nav;

	protected bool isTriggered;
	protected TSMainManager manager;

	public virtual void Awake()
	{
		manager = FindObjectOfType<TSMainManager>();
		InitializeMe();
	}

	public abstract void InitializeMe();

	protected void DisableCarAI()
	{
		tAI.enabled = false;
		nav.enabled = false;
	}

	/// <summary>
	/// Gives the car back to its AI; the event is over, so the trigger can fire again.
	/// </summary>
	protected void EnableCarAI()
	{
		tAI.enabled = true;
		nav.enabled = true;
		isTriggered = false;
	}
}
