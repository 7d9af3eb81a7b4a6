/*
 * Marks one waypoint node and the nodes it links to. In the editor it always draws a green sphere,
 * and when selected it draws a red sphere and lines to each connection.
 */
using UnityEngine;

public class AITargetOne : MonoBehaviour {
		
	/// <summary>
	/// Only the first nbConnections entries of allConnections are picked from by GetNextCheckpoint.
	/// </summary>
	[Range(1,4)]
	public int nbConnections = 2;
	public AITargetOne[] allConnections ;
    public bool processMe = true;
	
	void OnDrawGizmosSelected() {
		
		Gizmos.color = new Color (1f, 0f, 0f, 1f);
		Gizmos.DrawSphere (this.transform.position, 5);
		
		if (this.allConnections != null && this.allConnections.Length > 0) {
			Gizmos.color = new Color (1f, 0f, 0f);
			foreach (AITargetOne connect in this.allConnections){
				Gizmos.DrawLine (this.transform.position + Vector3.up, connect.transform.position + Vector3.left + Vector3.up);
			}
		}
	}


	void OnDrawGizmos() {
		Gizmos.color = new Color (0f, 1f, 0f, 0.75f);
		Gizmos.DrawSphere (this.transform.position, 5);
	}
}
