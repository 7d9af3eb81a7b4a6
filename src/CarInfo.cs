/*
 * Holds per-car inspector data: name, three stat values, unlock terms, body renderer with material
 * slot, and wheel transforms.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour
{
    public string ID = string.Empty;

    [Header("INFO")]
    public string Name = string.Empty;
    public float Acc100 = 50;
    public float Speed100 = 50;
    public float Hand100 = 50;
    public Color defaultColor = Color.white;
	public Material MainTexture;
    public Renderer BodyRenderer;
    /// <summary>
    /// Index into BodyRenderer.materials where CarMenu puts the body texture.
    /// </summary>
    public int matIndex;
	public bool canColor;
    [Header("IAP")]
    public int StarToUnlock;
    public float Price;
    public bool TimeToUnlock;
    public bool DateToUnlock;
    public int TimeToUnlockDay = 1;

    [Header("CUSTOMIZATION")]
    public Transform[] wheels;
}
