/*
 * Holds only a public DistanceMax, 800 by default, and has no behaviour.
 */
using UnityEngine;

public class DistanceObjectTrack : MonoBehaviour {
    public float DistanceMax=800;


}
