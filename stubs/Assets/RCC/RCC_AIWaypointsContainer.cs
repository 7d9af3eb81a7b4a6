// Replacement for the RCC car-controller asset's waypoint container: the waypoints an AI car follows.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour
{
	public List<Transform> waypoints = new List<Transform>();
}
