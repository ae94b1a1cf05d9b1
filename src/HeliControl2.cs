/*
 * Moves its object in world space at fixed speeds, based on the Horizontal and Vertical input
 * axes.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliControl2 : MonoBehaviour
{
    public float speedHor = 10f;

    public float speedVert = 10f;

    public Vector3 velocity = new Vector3(5f, 5f, 0f);

    public float gravity = 9.8f;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Only the sign of each axis counts. An axis value of 0.1 and one of 1 both move the
        // object right at the full speedHor.
        if (!(Input.GetAxis("Horizontal") <= 0f))
        {
            transform.Translate((Vector3.right*speedHor)*Time.deltaTime, Space.World);
        }
        if (!(Input.GetAxis("Horizontal") >= 0f))
        {
            transform.Translate((Vector3.left*speedHor)*Time.deltaTime, Space.World);
        }
        // A negative Vertical axis moves the object up, and a positive one moves it down.
        if (!(Input.GetAxis("Vertical") >= 0f))
        {
            transform.Translate((Vector3.up*speedVert)*Time.deltaTime, Space.World);
        }
        if (!(Input.GetAxis("Vertical") <= 0f))
        {
            transform.Translate((Vector3.down*speedVert)*Time.deltaTime, Space.World);
        }
    }
}
