/*
 * A trigger zone under a DockerBoat that counts the layer-8 colliders inside it. Each entry calls
 * EnterSlowMode with this zone's ID, and when the count falls to zero or below it calls
 * ExitSlowMode and resets the count to zero.
 */
using UnityEngine;

public class DockerBslow : MonoBehaviour {
    public int ID;
    DockerBoat myMission;
    int nbCol = 0;

	// Use this for initialization
	void Start () 
	{
		myMission=transform.parent.GetComponent<DockerBoat>();
	}
	
      public void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == 8)
        {
            nbCol ++;
            myMission.EnterSlowMode(ID);
        }
    }

    public void OnTriggerExit(Collider other) {
        if (other.gameObject.layer == 8)
        {
            nbCol--;
            if(nbCol<=0)
            {
            myMission.ExitSlowMode();
            nbCol=0;
            }
        }
    }
	
}
