/*
 * Turns a traffic AI's steering and throttle into an Animator-driven walk. Start registers two
 * callbacks on TSTrafficAI, OnAIUpdate stores the resulting speed and direction, and Update passes
 * them to Locomotion every frame.
 */
using UnityEngine;

public class PedestrianController : MonoBehaviour
{

	protected Animator animator;

	private float speed;
	public float direction;

	Locomotion locomotion;
	
	void Start () {
		body = GetComponent <Rigidbody> ();
		animator = GetComponent<Animator>();
		locomotion = new Locomotion (animator);

		TSTrafficAI AI = GetComponent<TSTrafficAI>();
		AI.OnUpdateAI = OnAIUpdate;
		AI.UpdateCarSpeed = UpdateSpeed;
	}

	/// <summary>
	/// The AI reads the current speed through this out callback, taken from the rigidbody's
	/// world-space z velocity.
	/// </summary>
	void UpdateSpeed (out float carSpeed) {
		carSpeed = body.velocity.z;
	}

	void OnAIUpdate (float steering, float brake, float throttle, bool isUpSideDown) {

		// Brake is subtracted from throttle and the result clamped to 0..1. Throttle 0.8 with
		// brake 0.3 gives 0.5, and a brake larger than the throttle gives 0, so the walker never
		// moves backward.
		speed = Mathf.Clamp01 (throttle - brake);

		direction = steering;
	}
	
	// Update is called once per frame
	private Rigidbody body;
	void Update () {

		if (animator) {
		
			// Puts the rotation lock back whenever something has changed the constraints, so
			// physics cannot tip the walker over.
			if (body.constraints != (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ)) {
				body.constraints = (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
			}

			// Steering is scaled to at most ±45 before it goes to Locomotion.
			locomotion.Do (speed, 45.0f * direction);
		}
	}
}
