/*
 * Start and Update are both empty, so attaching this component does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_GasLeakFire : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
