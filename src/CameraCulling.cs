/*
 * Sets main-camera culling distances for layers 13, 14 and 15; other layers keep the far plane.
 */
using UnityEngine;

public class CameraCulling : MonoBehaviour
{
    void Start()
    {
        Camera cam = Camera.main;
        float[] distances = new float[32]; //Unity has 32 layers
        distances[13] = 100;
        distances[14] = 200;
        distances[15] = 400;
        cam.layerCullDistances = distances;
    }
}
