/*
 * Holds a pair of wheel references and a roll coefficient that defaults to 6000.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour
{
    public TSSimpleCar_Wheel wheel1;
    public TSSimpleCar_Wheel wheel2;
    public float coefficient = 6000f;

    void FixedUpdate()
    {
    }
}
