/*
 * A zone that counts the layer-8 colliders inside it. It enters slow mode on each entry and exits
 * only when the count falls back to zero.
 */
using UnityEngine;

public class WreckSlowmode : MonoBehaviour
{
	public int ID;
	private WreckMain myMission;
	private int nbCol;
	void Start ()
	{
		myMission = transform.parent.GetComponent<WreckMain>();
	}
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 8) {
			nbCol ++;
			myMission.EnterSlowMode(ID);
		}
	}
	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == 8) {
			nbCol --;
			if (nbCol <= 0) {
				myMission.ExitSlowMode();
				nbCol = 0;
			}
		}
	}
}
