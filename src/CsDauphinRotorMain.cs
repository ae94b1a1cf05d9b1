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
    /// Turns the rotor at 600 degrees per second about z, one step each frame.
    /// </summary>
    IEnumerator MainRotor()
    {
        while (true)
        {
            transform.Rotate(0, 0, 600  * Time.deltaTime);
            yield return null;
        }
    }
}
