using System;
using UnityEngine;

[Serializable]
public class Attach : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
	}

	public virtual void Update() //Runs every frame
	{
		if (Input.GetKeyDown("r") && isConnected)
		{
			Debug.Log("yeah");
			transform.parent = null;
			isConnected = false;
		}
	}

	public virtual void OnCollisionEnter(Collision hitInfo) //Sent when an incoming collider makes contact with this object's collider.
	{
		// A Hook contact attaches only while nothing holds the object; pressing r lets it go.
		if (hitInfo.gameObject.tag == "Hook" && !isConnected)
		{
			// Parenting before copying the cube's pose makes this object follow the cube from then
			// on.
			Debug.Log("hit");
			transform.parent = cube.transform;
			transform.position = cube.transform.position;
			transform.rotation = cube.transform.rotation;
			isConnected = true;
		}
	}

    public GameObject cube;

    public bool isConnected;
}
