/*
 * One waypoint in a linked chain, where a null nextId marks the last.
 */
using UnityEngine;

public class WolfCheck : MonoBehaviour {
	
	public WolfCheck nextId;
	
	public float minDistanceOK = 10.0f;
}
