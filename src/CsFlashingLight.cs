/*
 * Blinks a light object on for timeOn seconds and off for timeOff seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsFlashingLight : MonoBehaviour {

	public GameObject lightFlashing;
	public bool lightOn = true;
	public float timeOn = 1.3f;
	public float timeOff = 1.0f;
	// Use this for initialization
	void Start () {
		StartCoroutine (FlashingLight());
	}
	
	IEnumerator FlashingLight()
	{
		// The flag is read once per full cycle, so clearing it ends the loop after an off phase,
		// leaving the light off.
		while (lightOn)
		{
			lightFlashing.SetActive(true);
			yield return new WaitForSeconds (timeOn);
			lightFlashing.SetActive(false);
			yield return new WaitForSeconds (timeOff);
		}
    }
}
