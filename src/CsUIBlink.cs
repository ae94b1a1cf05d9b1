/*
 * Start runs a loop that hides warningLabel for half a second, then shows it for half a second,
 * checking isBlinking once per cycle.
 */
using UnityEngine;
using System.Collections;

public class CsUIBlink : MonoBehaviour {

public GameObject warningLabel;

public bool isBlinking = true;

	// Use this for initialization
	void Start () {

	StartCoroutine (BlinkText ()); 
	}


public IEnumerator BlinkText() 
	{
		while (isBlinking)
			{

			warningLabel.SetActive(false);

			yield return new WaitForSeconds(.5f);

			warningLabel.SetActive(true);

			yield return new WaitForSeconds(.5f);

			}
	}
}
