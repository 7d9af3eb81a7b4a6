using UnityEngine;

/// <summary>
/// An object the helicopter's magnet (Aimant) can carry. Aimant sets isConnect and the masses;
/// after a release countBeforeConnect is 1 and counts back down here, one per
/// TimeBeforeConnect seconds, so the magnet cannot grab the object again at once.
/// </summary>
public class CanMagnet : MonoBehaviour {

	public bool isConnect;
	public bool isInTrash;
	public bool isConnectedOnce;
	public int countBeforeConnect;
	public float massFly;
	public float massGround;
	public AIMain myAi;
	public float TimeBeforeConnect = 1f;

	float count;

	void Update () {
		if (countBeforeConnect > 0) {
			count += Time.deltaTime;
			if (count >= TimeBeforeConnect) {
				count = 0;
				countBeforeConnect--;
			}
		}
	}

	/// <summary>
	/// The carried car stops driving. The scripts go at the end of the frame, so the caller can
	/// still report the car out through myAi, and a later grab finds myAi gone.
	/// </summary>
	public void RemoveCarAIScript () {
		if (myAi.myAIMove != null)
			Destroy(myAi.myAIMove);
		Destroy(myAi);
	}
}
