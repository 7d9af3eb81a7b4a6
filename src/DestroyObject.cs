/*
 * Destroys its own GameObject destroyTime seconds after Start, and Main does nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DestroyObject : MonoBehaviour
{
    public float destroyTime = 1;


    public virtual void Start()
    {
        Destroy(gameObject, destroyTime);
    }

    public virtual void Main()
    {
    }

}
