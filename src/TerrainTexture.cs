using UnityEngine;

/// <summary>
/// CarPhysics creates one in Awake and uses nothing on it.
/// </summary>
public class TerrainTexture
{
}
