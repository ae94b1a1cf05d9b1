/*
 * Raises its object by 0.5 world units per second, without limit.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_Flood : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Translate(0f, 0.5f*Time.deltaTime, 0f, Space.World);
    }
}
