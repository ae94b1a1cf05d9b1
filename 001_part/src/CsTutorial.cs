using UnityEngine;
using System.Collections;

public class CsTutorial : MonoBehaviour {

public GameObject tutorialScreen;

public GameObject tutorialScreenSecond;

public GameObject tutorialScreenThird;

public GameObject tutorialDialogue;

void Update()
		{

		// A new coroutine starts every frame, and the first screen only shows while
		// tutorialDialogue is unassigned or destroyed.
		StartCoroutine("TutorialScreen");

		}

	IEnumerator TutorialScreen ()
		{
		
		if (tutorialDialogue == null)
			{

		tutorialScreen.SetActive(true);

		yield return new WaitForSeconds(2);

		// The pause comes two seconds after the screen appears. The time scale stays 0 until
		// ContinueGame sets it back.
		Time.timeScale = 0;

		yield return null;
			}
		}

	public void NextTutorial ()
		{
		tutorialScreen.SetActive(false);

		tutorialScreenSecond.SetActive(true);

		Time.timeScale = 0;
		}

	public void ThirdTutorial ()
		{
		tutorialScreenThird.SetActive(true);

		tutorialScreenSecond.SetActive(false);

		Time.timeScale = 0;
		}

	public void ContinueGame ()
		{

		Time.timeScale = 1;

		// Destroying this object stops the per-frame coroutine restarts.
		Destroy (gameObject);

		}

}
