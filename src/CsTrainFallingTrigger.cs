/*
 * A player hit hides the train support and plays an explosion; a train hit plays a smaller
 * explosion.
 */
using UnityEngine;

public class CsTrainFallingTrigger : MonoBehaviour {

public GameObject trainSupport;

public CsAudioManager audioManager ;

	void OnCollisionEnter(Collision hitInfo)
	{

	if (hitInfo.gameObject.tag == "Player")
		{

		trainSupport.SetActive(false);

		audioManager.Explosion();

		}


if (hitInfo.gameObject.tag == "Train")
		{
				
		audioManager.SmallExplosion();

		}
	}
}
