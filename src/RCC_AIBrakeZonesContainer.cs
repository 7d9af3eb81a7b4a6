/*
 * Lists the brake zone transforms and draws each one in the scene view as a translucent red box,
 * sized from its BoxCollider.
 */
using UnityEngine;
using System.Collections.Generic;  

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {
	
	public List<Transform> brakeZones = new List<Transform> ();

	void OnDrawGizmos() {

		for (int i = 0; i < brakeZones.Count; i++) {

			// The zone's matrix lets the cube be drawn at the origin and still follow the zone's
			// position, rotation and scale.
			Gizmos.matrix = brakeZones [i].transform.localToWorldMatrix;
			Gizmos.color = new Color (1, 0, 0, 0.25f);
			Vector3 size = brakeZones[i].GetComponent<BoxCollider>().size;
			Gizmos.DrawCube (Vector3.zero, size);
			
		}

	}

}
