/*
 * Spins the star and collects it when a GoldStarCollider enters its trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class CsGoldStarBackUp : MonoBehaviour {

	public	float x;
	public	float y;
	public	float z;
	public	CsTimer score;
	public	GameObject starGameObject;
	public	GameObject goldStarUI;
     
	// Update is called once per frame
	void Update () 
	{
		// These are degrees per frame, not per second, since deltaTime is not applied.
		transform.Rotate(x, y, z);
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("GoldStarCollider"))
		{
			score.redStar += 1;
			score.AudioGoldStar();
			goldStarUI.SetActive(true);
			starGameObject.SetActive(false);

		}
	}
}
