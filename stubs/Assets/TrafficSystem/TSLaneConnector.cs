// Replacement for the traffic-system asset's lane connector: the points leading from a lane's end into another lane.
using System;

[Serializable]
public class TSLaneConnector
{
	public int nextLane = -1;
	public TSPoints[] points = new TSPoints[0];
}
