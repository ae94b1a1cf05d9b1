/*
 * Spins its object about its local z axis at 600 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_RotorSpin : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        transform.Rotate(0f, 0f, 600f*Time.deltaTime);
    }
}
