/*
 * Moves its object along its local negative x axis at ten units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_HeliBackgroundFlying : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Translate(-10f*Time.deltaTime, 0f, 0f);
    }
}
