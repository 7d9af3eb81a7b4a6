/*
 * Scrolls every child BeaconRing down at Speed units per second. A ring below minY is wrapped up
 * by maxY-minY; for example, with 0..100 a ring at -3 moves to 97.
 */
using UnityEngine;

public class Beacon : MonoBehaviour {

	public float minY;
	public float maxY;
	public float Speed=200;

	Vector3 pos=Vector3.zero;

	BeaconRing[] allRing;
	
	void Start () {
	
		allRing=GetComponentsInChildren<BeaconRing> ();

	}
	

	void Update () {
	
		foreach(BeaconRing ring in allRing){
			
			pos=ring.transform.position;
			pos.y-=Time.deltaTime *Speed;

			if(pos.y<minY){
				pos.y+=(maxY-minY);
			}

			ring.transform.position=pos;

	}

	}




}
