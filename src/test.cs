/*
 * Spins the rigidbody about y at 200 degrees per second, using MoveRotation so the rotation goes
 * through physics.
 */
using System;
using UnityEngine;

[Serializable]
public class test : MonoBehaviour
{
	public virtual void FixedUpdate() // Runs with physics engine
	{
		// In FixedUpdate deltaTime is the fixed step, so at 0.02 s each step turns 4 degrees.
		Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
		GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * deltaRotation);
	}

	public Vector3 eulerAngleVelocity;

	public test()
	{
		eulerAngleVelocity = new Vector3(0f, 200f, 0f);
	}
}
