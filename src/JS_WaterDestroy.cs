using System;
using UnityEngine;

[Serializable]
public class JS_WaterDestroy : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
		// The object removes itself five seconds after it starts, whether or not anything was hit.
		Destroy(gameObject, 5f);
	}

	public virtual void Update() //Runs every frame
	{
	}

	public virtual void OnParticleCollision(GameObject other) //Called when a particle hits a collider
	{
		if (other)
		{
			// DontRequireReceiver lets particles hit objects that have no ApplyDamage method
			// without raising an error.
			other.gameObject.BroadcastMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			Debug.Log("fire");
		}
	}

	public GameObject fire;

	public int damage;

	public JS_WaterDestroy()
	{
		damage = 25;
	}
}
