/*
 * Gives this object physics when something on layer 8 or 11 enters its trigger, then destroys it
 * five seconds later.
 */
using UnityEngine;

public class AddRigidbody : MonoBehaviour {
	public float Masse = 100;

	void OnTriggerEnter(Collider check)
	{
        if(check.gameObject.layer == 8 || check.gameObject.layer == 11) { 
		// The null check makes this happen only once.
		if (GetComponent<Rigidbody>() == null)
		{
			Rigidbody rb = gameObject.AddComponent<Rigidbody>();
			rb.mass = Masse;
			rb.drag = 1;
			rb.constraints = RigidbodyConstraints.FreezeRotationY;
			rb.angularDrag = 2;
			Destroy(gameObject,5);
				
		}
        }
		
	}
}
