/*
 * Picks waypoints for a car. The nearest container, judged by its Center point, hands back its
 * best waypoint. From a given waypoint, a random connection is chosen, with up to two fallbacks
 * that skip connections lying behind the car.
 */
using UnityEngine;

public class AITargetAllContainer : MonoBehaviour {

	public AITargetContainer[] AllContainers; 

	public Transform GetCloseCheckpoint (Transform carFrom ){
		
		// get the container clostest
		float minDistance = -1f;
		// Seeded with the first container, so an empty array throws here. A minDistance of -1
		// means no candidate yet, so the first container always wins the first comparison.
		AITargetContainer closeContainer = this.AllContainers[0];
		
		foreach( AITargetContainer container in this.AllContainers ){
			float tmpDist = Vector3.Distance( carFrom.position, container.Center.position);
			if (tmpDist < minDistance || minDistance == -1f ){
				minDistance = tmpDist;
				closeContainer = container;
			}
		}
		
		// return the closest target witin the container
		return closeContainer.GetCloseCheckpoint (carFrom);
	}


	public Transform GetNextCheckpoint (Transform t, Transform carFrom ){
        AITargetOne me = t.GetComponent<AITargetOne>();
        // Random.Range with ints excludes the upper bound, so index runs from 0 to
        // nbConnections-1, and nbConnections must not exceed the length of allConnections.
        int index = Random.Range(0, me.nbConnections);
        Transform nextTarget = me.allConnections[index].transform;
        Vector3 direction = nextTarget.position - carFrom.position;
        float angle = Vector3.Angle(direction, carFrom.forward);
       
        // Vector3.Angle is never negative. Over 100 degrees means the target lies mostly behind
        // the car, so the next slot is tried, wrapping to slot 0.
        if (Mathf.Abs(angle)> 100f )
        {
            if (index + 1 < me.nbConnections)
            {
                nextTarget = me.allConnections[index+1].transform;
            }else
            {
                nextTarget = me.allConnections[0].transform;

            }
        }
        direction = nextTarget.position - carFrom.position;
        angle = Vector3.Angle(direction, carFrom.forward);
        // A second check after the first fallback. For example, with 3 connections and index 2,
        // the first fallback was slot 0, and this one goes to slot 1 because index+2 is out of
        // range.
        if (Mathf.Abs(angle) > 100f)
        {
            if (index + 2 < me.nbConnections)
            {
                nextTarget = me.allConnections[index + 2].transform;
            }
            else
            {
                if (me.nbConnections >= 2)
                {
                    nextTarget = me.allConnections[1].transform;
                }
            }
        }

        return nextTarget;
	}

}
