using UnityEngine;
using System.Collections;

public class CsTutorial : MonoBehaviour {

public GameObject tutorialScreen;

public GameObject tutorialScreenSecond;

public GameObject tutorialScreenThird;

public GameObject tutorialDialogue;

void Update()
		{

		// A new coroutine starts every frame until the first screen shows, once
		// tutorialDialogue is unassigned or destroyed.
		StartCoroutine("TutorialScreen");

		}

	IEnumerator TutorialScreen ()
		{
		
		if (tutorialDialogue == null)
			{

		tutorialScreen.SetActive(true);

		// Update stops here, so the screen is shown once and the later screens can follow.
		enabled = false;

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

		Destroy (gameObject);

		}

}
