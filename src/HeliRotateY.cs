using UnityEngine;

/// <summary>
/// Spins an AI helicopter rotor around its local Y axis, as HeliRotateX does around X.
/// </summary>
public class HeliRotateY : HeliRotateX {

	HeliRotateY () {
		axis = Vector3.up;
	}
}
