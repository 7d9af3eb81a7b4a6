/*
 * A trigger zone under a DockerBoat. Each layer-11 CanMagnet tagged "Aimant" that enters is
 * reported once through OneMoreTrash, and its isInTrash flag keeps it from being counted again.
 */
using UnityEngine;

public class DockerBend : MonoBehaviour {

	DockerBoat myMission;
	// Use this for initialization
	void Start () 
	{
		myMission=(DockerBoat)transform.parent.GetComponent(typeof(DockerBoat));
	}
	
	 void OnTriggerEnter(Collider check)
	{
        if (check.gameObject.layer==11 && check.gameObject.CompareTag("Aimant"))
		{
			CanMagnet myCube=(CanMagnet)check.gameObject.GetComponent(typeof(CanMagnet));
			if(myCube!=null && !myCube.isInTrash)
			{
				myCube.isInTrash=true;
				myMission.OneMoreTrash();
			}
		}
	}
}
