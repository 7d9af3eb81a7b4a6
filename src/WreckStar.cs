/*
 * A pickup that hides itself and adds one to the score through the parent WreckMain when a layer-8
 * collider enters.
 */
using UnityEngine;

public class WreckStar : MonoBehaviour
{
	private WreckMain myWaterLand;
	// Use this for initialization
	void Start ()
	{
		myWaterLand = (WreckMain)transform.parent.GetComponent(typeof(WreckMain));
	}
	
	void OnTriggerEnter(Collider check)
	{
		if (check.gameObject.layer == 8) {
			gameObject.SetActive(false);
			myWaterLand.getStar();
		}
	}
}
