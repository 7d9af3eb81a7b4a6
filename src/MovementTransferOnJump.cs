/*
 * Serializable enum naming four jump movement-transfer modes, numbered 0 through 3.
 */
using UnityEngine;
using System;

[Serializable]
public enum MovementTransferOnJump {
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}
