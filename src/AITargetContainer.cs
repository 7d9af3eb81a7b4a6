/*
 * Holds a group of waypoints plus a Center point that AITargetAllContainer uses to choose the
 * nearest container. GetCloseCheckpoint returns the closest waypoint within 50 degrees of the
 * car's forward direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class AITargetContainer  : MonoBehaviour{

	
	
	
	public List<Transform> waypoints= new List<Transform> ();
	public Transform Center; 
	
	public Transform GetCloseCheckpoint (Transform carFrom ){
		float minDistance = -1f;


        
		// Falls back to the first waypoint when none lies in the 50-degree cone; an empty list
		// throws here.
		Transform closeTarget = this.waypoints[0];
		
		foreach( Transform target in this.waypoints ){
            // first filter

            Vector3 direction = target.position - carFrom.position;
            float angle = Vector3.Angle(direction, carFrom.forward);
            if (Mathf.Abs(angle) <= 50f)
            {
                float tmpDist = Vector3.Distance(carFrom.position, target.position);
                if (tmpDist < minDistance || minDistance == -1f)
                {
                    minDistance = tmpDist;
                    closeTarget = target;
                    
                }

            }
        }
		return closeTarget;
	}
	
	

	
}
