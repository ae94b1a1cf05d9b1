using UnityEngine;

public class CsSeaKingRotorTail : MonoBehaviour {

	public float	speed = -500;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A negative speed turns the rotor backwards, 500 degrees per second about x by default.
		transform.Rotate((speed)* Time.deltaTime, 0,0);
		
	}
}
