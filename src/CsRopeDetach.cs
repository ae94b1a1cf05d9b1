using UnityEngine;

public class CsRopeDetach : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// While u is held, every child of this object is unparented each frame.
		if (Input.GetKey("u"))
		{
			transform.DetachChildren();

		}
		
	}
}
