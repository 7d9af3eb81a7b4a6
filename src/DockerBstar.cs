/*
 * A star pickup: a layer-8 collider entering it hides this object and calls getStar on the parent
 * DockerBoat.
 */
using UnityEngine;

public class DockerBstar : MonoBehaviour {

	DockerBoat myWaterLand;
	// Use this for initialization
	void Start () 
	{
		myWaterLand=(DockerBoat)transform.parent.GetComponent(typeof(DockerBoat));
	}
	
	void OnTriggerEnter(Collider check)
	{
		if(check.gameObject.layer==8)
		{
			gameObject.SetActive(false);
			myWaterLand.getStar();
		}
	}
}
