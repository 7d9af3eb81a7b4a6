/*
 * Serializable enum of movement states, numbered 0 (idle) through 4 (jumping).
 */
using UnityEngine;
using System;

[Serializable]
public enum CharacterState
{
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4,
}
