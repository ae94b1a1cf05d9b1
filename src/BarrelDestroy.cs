using System;
using UnityEngine;

[Serializable]
public class BarrelDestroy : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
	}

	/// <summary>
	/// Speed is in degrees per second on each axis; at 5, the barrel turns 5° per second about
	/// local x and about local z.
	/// </summary>
	public virtual void Update() //Runs every frame
	{
		transform.Rotate(Vector3.right * speed * Time.deltaTime);
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}

	public virtual void OnCollisionEnter(Collision collision) //Sent when an incoming collider makes contact with this object's collider.
	{
		// Any contact destroys the barrel.
		Destroy(gameObject);
	}

	public float speed;

	public BarrelDestroy()
	{
		speed = 5f;
	}
}
