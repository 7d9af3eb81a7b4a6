/*
 * A trigger at the drop zone. A layer-11 object tagged Aimant whose CanMagnet is not yet marked
 * isInTrash gets marked, and is counted once through the parent WreckMain.
 */
using UnityEngine;

public class WreckEnd : MonoBehaviour
{
	private WreckMain myMission;
	// Use this for initialization
	void Start ()
	{
		myMission = (WreckMain)transform.parent.GetComponent(typeof(WreckMain));
	}
	void OnTriggerEnter (Collider check)
	{
		if (check.gameObject.layer == 11 && check.gameObject.CompareTag ("Aimant"))
		{
			CanMagnet wreck = (CanMagnet)check.gameObject.GetComponent(typeof(CanMagnet));
			if (wreck != null && !wreck.isInTrash) {
				wreck.isInTrash = true;
				myMission.OneMoreTrash();
			}
		}
	}
}
