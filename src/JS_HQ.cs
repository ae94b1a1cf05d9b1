/*
 * Declares a component whose Start and Update hooks are both empty.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_HQ : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
