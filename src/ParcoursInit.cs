/*
 * Inspector data: linked next objects and a minimum distance, 10 by default.
 */
using UnityEngine;

public class ParcoursInit : MonoBehaviour {
	public GameObject[] nextId;
	public float minDistanceOK=10;
}
