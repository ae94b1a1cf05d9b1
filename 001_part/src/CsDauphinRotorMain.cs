using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsDauphinRotorMain : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        StartCoroutine("MainRotor");
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Runs only once, so the rotor turns by a single frame's step at 600 degrees per second and
    /// then stops.
    /// </summary>
    IEnumerator MainRotor()
    {
        transform.Rotate(0, 0, 600  * Time.deltaTime);
        yield return null;
    }
}
