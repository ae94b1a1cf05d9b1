/*
 * Holds two Type fields set to Transform, and checks Fire1 each frame without acting on it.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_WaterBucket : MonoBehaviour
{
    public Type prefab = typeof (Transform);

    public Type cube = typeof (Transform);

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetButton("Fire1"))
        {
        }
    }
}
