using System;
using UnityEngine;

[Serializable]
public class LifeBoat : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
		// Places the centre of mass centerMassWeight units up the local y axis from the
		// rigidbody's origin.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0f, centerMassWeight, 0f);
	}

	public float centerMassWeight;

	public LifeBoat()
	{
		centerMassWeight = 1f;
	}
}
