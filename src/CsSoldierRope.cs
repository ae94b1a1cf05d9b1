using UnityEngine;
using System.Collections;

public class CsSoldierRope : MonoBehaviour {

public CsharpChopper grounded;

//Player
public GameObject hook;

public CsharpChopper player;

public bool positionFix ;

public bool soldierAttached ;

private Animator anim;

public CsInGameMenu GUI;
	
public LogicRopeWithCoil ropeSystem;

public GameObject liferaft;

public GameObject flare;

	//Use this for initialization
	void Start () {

	anim = GetComponent<Animator>();

	grounded = GetComponent<CsharpChopper>();

	player = GameObject.FindWithTag("Player").GetComponent<CsharpChopper>();
	}
	
	//Update is called once per frame
	void Update () {
	
	anim.SetBool("Waving", true);

		if (positionFix)
		{
		// Copies the hook's world position every frame after the hook trigger, so the soldier
		// follows the rope even though it is also parented to the hook.
		gameObject.transform.position = new Vector3(hook.transform.position.x, hook.transform.position.y, hook.transform.position.z);
		
		soldierAttached = true;

		//Activate "HoldingRope" animation
		anim.SetBool("HoldingRope", true);

		//Disable "Waving" animation
		 anim.SetBool("Waving", false);
		}





// Once the raft is gone and the soldier is unattached, CasualtyDead starts once: Update stops. The
// Equals(null) test also catches a raft that was destroyed but whose reference is still held.
if (liferaft == null && soldierAttached == false || liferaft.Equals(null) && soldierAttached == false)

		{
		StartCoroutine("CasualtyDead");
		enabled = false;
		}

	}

void OnTriggerEnter(Collider hitInfo)
	{
	
	//If trigger with hook
	if (hitInfo.gameObject.tag == "Hook" && ropeSystem.GameObjectIsAttached == false)
	{

		// Parenting to the hook is undone in CasualtyDead, so a dead soldier drops free of the
		// rope.
		gameObject.transform.parent = hook.transform;

		positionFix = true;

		// Setting this flag keeps a second soldier from attaching to the same hook until this one
		// reaches the PlayerZone.
		ropeSystem.GameObjectIsAttached = true;

	}

	if (hitInfo.gameObject.tag == "Fire")
	{

		StartCoroutine("CasualtyDead");

	}

	//Trigger with player game object
	if (hitInfo.gameObject.tag == "PlayerZone" && soldierAttached == true)
	{

	//Call CSharp script
	player.CivilianOnBoard(); 

	//Deactivate flare
	flare.SetActive(false);

	//Deactivate soldier
	gameObject.SetActive(false);

	//Reset attachment
	ropeSystem.GameObjectIsAttached = false;

	}
}

void OnCollisionEnter(Collision hitInfo)
	{


	// Only hits at a relative speed of 10 or more kill; the tagged NoCollision and Debris objects
	// never do, whatever the speed.
	if (hitInfo.relativeVelocity.magnitude >= 10 && hitInfo.gameObject.tag != "NoCollision" && hitInfo.gameObject.tag != "Debris")

	{
	
	StartCoroutine("CasualtyDead");

	}

// A train kills on any contact, even below the speed limit above.
if (hitInfo.gameObject.tag == "Train")
	{
	
	StartCoroutine("CasualtyDead");

	}

 
	}

/// <summary>
/// Any hit can start this again while the first run waits, so Lose may be called more than once.
/// </summary>
IEnumerator CasualtyDead()

	{

	
	//Deload animation
	anim.SetBool("HoldingRope", false);

	//Load animation
	anim.SetBool("Death", true);

	gameObject.transform.parent = null;

	positionFix = false;


	// Gives the death animation four seconds before the lose screen.
	yield return new WaitForSeconds(4);

	GUI.Lose();

	
	}
}
