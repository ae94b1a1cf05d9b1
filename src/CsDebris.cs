/*
 * Makes a debris object ride on the hook and lets the player drop it. On trigger contact with the
 * hook it is parented there, and the rope system's GameObjectIsAttached flag is raised. Because
 * contact is refused while that flag is set, only one object attaches at a time. While positionFix
 * holds, each frame snaps the object to the hook, sets the rope's debris flag and raises the
 * chopper's mass. Jump, DetachButton or a collision at relative speed 10 or more all unparent it
 * and clear positionFix and GameObjectIsAttached. Touching a "baseDoor" trigger marks the player's
 * debrisAtBase.
 */
using UnityEngine;

public class CsDebris : MonoBehaviour {

    public	CsharpChopper	grounded;
	public	GameObject		hook;
	public	CsharpChopper	player;
	public	bool			positionFix;
	public	bool			detach;
	public LogicRopeWithCoil	ropeSystem;
	public GameObject chopper;
	public CsInGameMenu GUI;
	public AudioClip voiceSound;
	public float extraChopperWeight = 2000;
	// Use this for initialization
	void Start () 
	{
		// Read from this same object, not from the player chopper found below.
		grounded = GetComponent<CsharpChopper>();
        player = GameObject.FindWithTag ("Player").GetComponent<CsharpChopper>();
        ropeSystem = GameObject.FindWithTag ("logicRope").GetComponent<LogicRopeWithCoil>();
    }

	// Update is called once per frame
	void Update () 
	{
		if (positionFix)
		{
			transform.position = new Vector3(hook.transform.position.x,hook.transform.position.y,hook.transform.position.z);
			ropeSystem.debris = true;
            chopper.GetComponent<Rigidbody>().mass = extraChopperWeight;
        }
		if (CFInput.GetButton ("Jump"))
		{
			detach = true;
			positionFix = false;
			transform.parent = null;
			ropeSystem.GameObjectIsAttached = false;
		}
		else if (!positionFix && detach)
		{
			// Once dropped and Jump is released, the rope flag clears and the chopper mass goes back
			// to 1000. Debris that was not dropped leaves them to the carried one.
			detach = false;
			ropeSystem.debris = false;
            chopper.GetComponent<Rigidbody>().mass = 1000;
        }
	}

	public	void	OnTriggerEnter (Collider hitInfo)
	{
        // Checking detach blocks the object from grabbing the hook again until the frame after
        // Jump is released.
        if (hitInfo.gameObject.tag == "Hook" && !detach && !ropeSystem.GameObjectIsAttached)
		{
            transform.parent = hook.transform;
			positionFix = true;
			ropeSystem.GameObjectIsAttached = true;
        }
        if (hitInfo.gameObject.tag == "baseDoor")
        {
            player.debrisAtBase = true;
        }

    }

	void	OnCollisionEnter (Collision hitInfo)
	{
		// For example, a hit at relative speed 12 against an object tagged "NoCollision" keeps the
		// debris attached.
		if (hitInfo.relativeVelocity.magnitude >= 10 && hitInfo.gameObject.tag != "NoCollision")
		{
			detach = true;
			positionFix = false;
			transform.parent = null;
			ropeSystem.GameObjectIsAttached = false;

        }
	}

	public void DetachButton()
	{
		detach = true;
		positionFix = false;
		transform.parent = null;
		ropeSystem.GameObjectIsAttached = false;
	}

}
