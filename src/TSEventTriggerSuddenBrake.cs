/*
 * One-shot trigger. The first entry waits for a car to reserve the starting point, then stops that
 * car's AI for stopTime seconds with a fixed OnAIUpdate call, and afterwards restores it.
 */
using System.Collections;
using UnityEngine;

public class TSEventTriggerSuddenBrake : TSEventTrigger
{
	private WaitForSeconds w1;

	public float stopTime = 10f;

	private void OnTriggerEnter()
	{
		if (!this.isTriggered)
		{
			base.StartCoroutine(this.CheckForPointsCarReference());
		}
	}

	public override void Awake()
	{
		base.Awake();
		// The wait is built once here, so changing stopTime later has no effect.
		this.w1 = new WaitForSeconds(this.stopTime);
	}

	public override void InitializeMe()
	{
		this.spawnCarOnStartingPoint = false;
	}

	private IEnumerator CheckForPointsCarReference()
	{
		this.isTriggered = true;
		// Polls once per frame; if tAI is already set, the wait is skipped.
		while (this.tAI == null)
		{
			if (this.manager.lanes[this.startingPoint.lane].points[this.startingPoint.point].carwhoReserved != null)
			{
				this.tAI = this.manager.lanes[this.startingPoint.lane].points[this.startingPoint.point].carwhoReserved;
				this.nav = this.tAI.GetComponent<TSNavigation>();
				break;
			}
			yield return null;
		}
		this.DisableCarAI();
		this.tAI.GetComponent<TSSimpleCar>().OnAIUpdate(0f, 1f, 0f, false);
		yield return this.w1;
		this.EnableCarAI();
		this.tAI = null;
		yield break;
	}
}
