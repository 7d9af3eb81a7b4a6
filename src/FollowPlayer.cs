/*
 * Keeps a particle and audio effect one unit in front of the player, emitting only while the
 * component is enabled.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	void OnEnable () {
		GetComponent<ParticleSystem>().EnableEmission(true);
		GetComponent<AudioSource>().Play ();
	}
	void OnDisable () {
		GetComponent<ParticleSystem>().EnableEmission(false);
	}

	void Update () {
		transform.position = Config.MyPlayer.transform.position + Config.MyPlayer.transform.forward*1f;
	}
}
