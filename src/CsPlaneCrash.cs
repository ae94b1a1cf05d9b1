using UnityEngine;

public class CsPlaneCrash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Moves 50 units per second along the local x axis, taking no account of anything else.
		transform.Translate(50 * Time.deltaTime, 0,0);
		
	}
}
