// Replacement for the traffic-system asset's wheel: TSAntiRollBar only names this type.
using UnityEngine;

public class TSSimpleCar_Wheel : MonoBehaviour
{
}
