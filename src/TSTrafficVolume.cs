using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Limit the vehicle amount on the section this script is attached to!
/// Very useful to prevent or slow down traffic jam.
/// It uses a box collider with isTrigger = on to detect vehicles.
/// 
/// Cars leaving this section are removed from its list.
/// 
/// Only one script at any time attached to the same section! (Otherwise you could surpass the limit)
/// 
/// Recommend to setup on a dummy object only making up one section. Scale it fit onto the Terrain.
/// Needs layer "Traffic Cars" to already exist.
/// </summary>

[RequireComponent(typeof(BoxCollider))]
public class TSTrafficVolume : MonoBehaviour {
	
	public int					maxAllowedCars=10;						//Max allowed cars on this section!
	public List<TSTrafficAI>	carsOnThisSection=new List<TSTrafficAI>();//All cars currently on this section
	
	

	/// <summary>
	/// Only colliders on the "Traffic Cars" layer are removed. List.Remove changes nothing when the
	/// car is not in the list, so exits from cars that were never counted are harmless.
	/// </summary>
	void OnTriggerExit(Collider car){
		if(car.gameObject.layer==LayerMask.NameToLayer("Traffic Cars"))
		carsOnThisSection.Remove( car.GetComponent<TSTrafficAI>());
	}
}
