/*
 * Spins its object about its local x axis at spinSpeed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_HeliBackRotorScript : MonoBehaviour
{
    public float spinSpeed = 20f;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(spinSpeed*Time.deltaTime, 0f, 0f);
    }
}
