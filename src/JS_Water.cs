/*
 * While Fire1 is held, spawns maxWaterRelease water copies every frame at the cube's position and
 * rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_Water : MonoBehaviour
{
    public Transform water;

    public Transform cube;

    public int maxWaterRelease = 10;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetButton("Fire1"))
        {
            WaterCreated();
        }
    }

    public virtual void WaterCreated()
    {
        var released = 0;
        // Post-increment runs the loop exactly maxWaterRelease times, so zero or a negative value
        // spawns nothing.
        while (released++ < maxWaterRelease)
        {
            Instantiate(water, cube.position, cube.rotation);
        }
    }
}
