// Replacement for the traffic-system asset's traffic lights: lanes and the manager only name these types.
using UnityEngine;

public class TSTrafficLight : MonoBehaviour
{
}

public class TSTrafficLightCheck : MonoBehaviour
{
}
