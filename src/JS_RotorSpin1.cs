/*
 * Spins its object backward about its local y axis at 300 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_RotorSpin1 : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        transform.Rotate(0f, -300f*Time.deltaTime, 0f);
    }
}
