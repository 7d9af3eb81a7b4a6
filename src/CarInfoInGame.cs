using UnityEngine;

/// <summary>
/// The in-game counterpart of CarInfo. CarPhysics loads the painted body "{ID}.jpg" onto
/// BodyRenderer's material matIndex.
/// </summary>
public class CarInfoInGame : MonoBehaviour
{
	public string ID = string.Empty;
	public Renderer BodyRenderer;
	public int matIndex;
}
