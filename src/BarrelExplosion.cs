/*
 * Launches one barrel at once, then one every nextBarrel seconds (4 by default): Update fires
 * while barrelLaunch is false and then blocks further shots, and the BarrelLaunched coroutine
 * clears the flag after the wait.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BarrelExplosion : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
	}

	public virtual void Update() //Runs every frame
	{
		if (!barrelLaunch)
		{
			FireBarrel();
			// The flag must be set before the coroutine starts, because BarrelLaunched only waits
			// if it is already true.
			barrelLaunch = true;
			StartCoroutine(BarrelLaunched());
		}
	}

	public virtual void FireBarrel()
	{
		Transform launchedBarrel = Instantiate(barrel, transform.position, transform.rotation);
		// The barrel prefab needs a Rigidbody, and it is pushed along this spawner's local x axis.
		launchedBarrel.GetComponent<Rigidbody>().AddForce(transform.right * 1000f);
	}

	public virtual IEnumerator BarrelLaunched()
	{
		if (barrelLaunch)
		{
			yield return new WaitForSeconds(nextBarrel);
			barrelLaunch = false;
		}
	}

	public Transform barrel;

	public bool barrelLaunch;

	public float nextBarrel;

	public BarrelExplosion()
	{
		nextBarrel = 4f;
	}
}
