using UnityEngine;

public class DestroyTime : MonoBehaviour {
	public float timeDestroy=3;
	// Use this for initialization
	void Awake () {
		// The timer starts in Awake, so it runs even if the object is disabled right after
		// spawning.
		Destroy(gameObject,timeDestroy);
	}
}
