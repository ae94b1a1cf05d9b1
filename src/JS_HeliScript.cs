/*
 * Spins its object about its local y axis at spinSpeed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_HeliScript : MonoBehaviour
{
    public float spinSpeed = 20f;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(0f, spinSpeed*Time.deltaTime, 0f);
    }
}
