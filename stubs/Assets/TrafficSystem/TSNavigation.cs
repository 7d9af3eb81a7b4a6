// Replacement for the traffic-system asset's navigation: the route of lane points ahead of a car and the lane's speed limit.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The route grows on demand: at a lane's end one of its connectors is picked at random, and the
/// connector leads into its next lane. A lane with no connectors is a dead end.
/// </summary>
public class TSNavigation : MonoBehaviour
{
	public float currentMaxSpeed = 50f;
	public TSMainManager manager;

	List<TSPoints> route = new List<TSPoints>();
	List<int> routeLanes = new List<int>();
	int lastLane;
	int lastConnector;

	public void SetPlace(TSMainManager manager, int lane, int point)
	{
		this.manager = manager;
		route.Clear();
		routeLanes.Clear();
		Append(lane, -1, manager.lanes[lane].points, point);
		currentMaxSpeed = manager.lanes[lane].maxSpeed;
	}

	/// <summary>
	/// The point `ahead` steps along the route (0 is the one the car heads for), or null past a dead end.
	/// </summary>
	public TSPoints GetPoint(int ahead)
	{
		while (route.Count <= ahead)
		{
			if (!Extend())
				return null;
		}
		return route[ahead];
	}

	public void Advance()
	{
		route.RemoveAt(0);
		routeLanes.RemoveAt(0);
		if (GetPoint(0) != null)
			currentMaxSpeed = manager.lanes[routeLanes[0]].maxSpeed;
	}

	bool Extend()
	{
		TSLaneInfo lane = manager.lanes[lastLane];
		if (lastConnector >= 0)
		{
			int next = lane.connectors[lastConnector].nextLane;
			if (next < 0)
				return false;
			Append(next, -1, manager.lanes[next].points, 0);
		}
		else
		{
			if (lane.connectors == null || lane.connectors.Length == 0)
				return false;
			int connector = Random.Range(0, lane.connectors.Length);
			Append(lastLane, connector, lane.connectors[connector].points, 0);
		}
		return true;
	}

	void Append(int lane, int connector, TSPoints[] points, int from)
	{
		for (int i = from; i < points.Length; i++)
		{
			route.Add(points[i]);
			routeLanes.Add(lane);
		}
		lastLane = lane;
		lastConnector = connector;
	}
}
