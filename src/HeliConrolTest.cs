using System;
using UnityEngine;

[Serializable]
public class HeliConrolTest : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
		// Half the collider's height, so the ground ray reaches just past the bottom.
		distToGround = ((Component)this).GetComponent<Collider>().bounds.extents.y;
		((Component)this).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		// Starting with this true stops the right-turn clip from playing on the first right input.
		animationTurnRight = true;
	}

	public virtual void Update() //Runs every frame
	{
		// Sideways force works only while airborne. Up and down work at all times.
		if (!IsGrounded())
		{
			if ((double)Input.GetAxis("Horizontal") > 0.0)
			{
				((Component)this).GetComponent<Rigidbody>().AddForce(right, 0f, 0f);
				if (!animationTurnRight && !(((Component)this).GetComponent<Rigidbody>().velocity.magnitude < 10f))
				{
					((Component)this).GetComponent<Animation>().Play("HeliTurnRight");
					// Each turn clip plays once per change of direction, not every frame.
					animationTurnRight = true;
					animationTurnLeft = false;
				}
			}
			if ((double)Input.GetAxis("Horizontal") < 0.0)
			{
				((Component)this).GetComponent<Rigidbody>().AddForce(left, 0f, 0f);
				if (!animationTurnLeft && !(((Component)this).GetComponent<Rigidbody>().velocity.magnitude < 10f))
				{
					((Component)this).GetComponent<Animation>().Play("HeliTurnLeft");
					animationTurnLeft = true;
					animationTurnRight = false;
				}
			}
		}
		if ((double)Input.GetAxis("Vertical") < 0.0)
		{
			((Component)this).GetComponent<Rigidbody>().AddForce(0f, down, 0f);
		}
		if ((double)Input.GetAxis("Vertical") > 0.0)
		{
			((Component)this).GetComponent<Rigidbody>().AddForce(0f, up, 0f);
		}
	}

	public virtual bool IsGrounded()
	{
		// The 0.1 margin counts the helicopter as grounded when it sits slightly above a surface.
		return Physics.Raycast(((Component)this).transform.position, -Vector3.up, distToGround + 0.1f);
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

	public virtual void Main()
	{
	}
}
