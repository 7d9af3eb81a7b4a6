// Replacement for the Mecanim "Locomotion Starter Kit" helper: hands speed and direction to an Animator.
using UnityEngine;

public class Locomotion
{
	const float speedDampTime = 0.1f;
	const float directionDampTime = 0.25f;

	Animator animator;

	public Locomotion(Animator animator)
	{
		this.animator = animator;
	}

	/// <summary>
	/// Speed is 0-1 and direction in degrees; both ease toward the new value.
	/// </summary>
	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed, speedDampTime, Time.deltaTime);
		animator.SetFloat("Direction", direction, directionDampTime, Time.deltaTime);
	}
}
