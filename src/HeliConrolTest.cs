/*
 * Applies keyboard forces to a rotation-locked rigidbody: horizontal thrust only while airborne,
 * vertical thrust at any time, and a turn animation when the direction flips at speed.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliConrolTest : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
		// Half the collider height, so a ray from the centre just reaches its bottom; for a height
		// of 2 the ray is 1.1 long.
		distToGround = GetComponent<Collider>().bounds.extents.y;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		// Starts as if already facing right, so the first right turn plays no animation.
		animationTurnRight = true;
	}

	public virtual void Update() //Runs every frame
	{
		if (!IsGrounded())
		{
			if (Input.GetAxis("Horizontal") > 0f)
			{
				GetComponent<Rigidbody>().AddForce(right, 0f, 0f);
				// The animation plays only when the direction changes and the speed is at least
				// 10.
				if (!animationTurnRight && !(GetComponent<Rigidbody>().velocity.magnitude < 10f))
				{
					GetComponent<Animation>().Play("HeliTurnRight");
					animationTurnRight = true;
					animationTurnLeft = false;
				}
			}
			if (Input.GetAxis("Horizontal") < 0f)
			{
				GetComponent<Rigidbody>().AddForce(left, 0f, 0f);
				if (!animationTurnLeft && !(GetComponent<Rigidbody>().velocity.magnitude < 10f))
				{
					GetComponent<Animation>().Play("HeliTurnLeft");
					animationTurnLeft = true;
					animationTurnRight = false;
				}
			}
		}
		// Negative Vertical input applies down (+15 on y), and positive input applies up (-15).
		if (Input.GetAxis("Vertical") < 0f)
		{
			GetComponent<Rigidbody>().AddForce(0f, down, 0f);
		}
		if (Input.GetAxis("Vertical") > 0f)
		{
			GetComponent<Rigidbody>().AddForce(0f, up, 0f);
		}
	}

	public virtual bool IsGrounded()
	{
		return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
	}

	public float down;

	public float up;

	public float left;

	public float right;

	public float distToGround;

	public bool animationTurnLeft;

	public bool animationTurnRight;

	public Transform basePos;

	public int moveDirection;

	public HeliConrolTest()
	{
		down = 15f;
		up = -15f;
		left = -5f;
		right = 5f;
		moveDirection = 1;
	}
}
