using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsLiferaft : MonoBehaviour {

	public	Collider liferaft;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void	OnCollisionEnter(Collision hitInfo)
	{
		if(hitInfo.gameObject.tag == "CargoShip")
		{
			StartCoroutine(Sink ());
		}
	}

	/// <summary>
	/// The collider is switched off at once so the raft stops colliding during the half second
	/// before it is destroyed.
	/// </summary>
	IEnumerator Sink()
	{
		liferaft.enabled = false;
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
		yield return null;
	}
}
