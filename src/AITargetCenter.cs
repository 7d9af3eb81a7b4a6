/*
 * Draws a translucent blue editor wire box reaching zoneSize from the center horizontally and 150
 * units tall.
 */
using UnityEngine;

public class AITargetCenter : MonoBehaviour {
	public float zoneSize = 100f;
	
	
	
	void OnDrawGizmos() {
		Gizmos.color = new Color (0f, 0f, 1f, 0.5f);
		Gizmos.DrawWireCube (this.transform.position, new Vector3(this.zoneSize * 2f, 150f, this.zoneSize * 2f));
		
	}
}
