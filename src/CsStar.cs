/*
 * Spinning pickup that rotates by x, y, z each frame; on player contact it counts a red star,
 * plays the sound and swaps in the gold UI.
 */
using UnityEngine;

public class CsStar : MonoBehaviour {

public float x, y, z;

public CsTimer score;

public GameObject starGameObject;

public GameObject goldStarUI;



		
	// Update is called once per frame
	void Update () {

	transform.Rotate(x, y, z);
		
	}

void OnTriggerEnter (Collider other)
	{
	
	if (other.CompareTag("Player"))
	{

	score.redStar++;

	score.AudioGoldStar();

	goldStarUI.SetActive(true);

	starGameObject.SetActive(false);

	}
}
}
