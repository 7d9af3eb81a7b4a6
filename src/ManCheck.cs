/*
 * Holds data only: a link to the next ManCheck and a distance value.
 */
using UnityEngine;

public class ManCheck : MonoBehaviour {

	public ManCheck nextId ;
	public float minDistanceOK = 10;
}
