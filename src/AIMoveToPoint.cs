/*
 * Wraps a Param2Point helper that measures this object's offset from a goal point using its own
 * position and heading, and returns the horizontal distance.
 */
using UnityEngine;

public class AIMoveToPoint : MonoBehaviour
{
	private Param2Point myParam2Point;
	private Transform aiGame ;
	public float FORCE_BREAK = 0.5f;
	public float FORCE_TURN = 1f;


	void Start () {
		this.myParam2Point = new Param2Point ();
		this.aiGame = this.transform;
	}
	
	public float go(Vector3 vGoal){
		this.myParam2Point.calculParam (this.aiGame.position, vGoal , aiGame.eulerAngles.y );
		
		return this.myParam2Point.distanceXZ;
	}
	
	public void Stop(){
	}
}
