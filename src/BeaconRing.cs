/*
 * Empty marker component that lets Beacon find its rings among its children.
 */
using UnityEngine;

public class BeaconRing : MonoBehaviour {

}
