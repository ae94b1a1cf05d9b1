/*
 * Slides the object along its local x axis at speed units per second and destroys it when it
 * collides with an object tagged baseDoor.
 */
using System;
using UnityEngine;

[Serializable]
public class cubePrefab : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
	}

	public virtual void Update() //Runs every frame
	{
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	}

	public virtual void OnCollisionEnter(Collision hitInfo)
	{
		if (hitInfo.gameObject.tag == "baseDoor")
		{
			Destroy(gameObject);
		}
	}

	public float speed;

	public cubePrefab()
	{
		speed = 2f;
	}
}
