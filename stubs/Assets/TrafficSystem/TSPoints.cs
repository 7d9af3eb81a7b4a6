// Replacement for the traffic-system asset's lane point: a position on a lane and the car heading for it.
using System;
using UnityEngine;

[Serializable]
public class TSPoints
{
	public Vector3 point;
	public TSTrafficAI carwhoReserved;
}
