/*
 * Handles the main menu buttons. Each button plays the click sound, then loads a scene, opens
 * achievements or stores the chosen difficulty in PlayerPrefs. The credits run as a chain of
 * pages: ActivateCanvas hides the menu canvas and shows the first page. Each next method swaps one
 * page for the following one, and CreditExit brings the canvas back. The chain works only when the
 * methods are called in that order.
 */
using MadLevelManager;
using UnityEngine;

public class CsMainMenu : MonoBehaviour {

	public AudioSource		audio;
	public AudioClip		clickAudio;
	public AchievementManager achievementSystem;
    public GameObject canvas;
    public GameObject creditsContinued;
    public GameObject creditsLastPart;
    public GameObject credits;

    // Use this for initialization
    void Start ()
	{
		// Every later audio.Play uses this click sound.
		audio.clip = clickAudio;
	}

	// Update is called once per frame
	void Update () 
	{
		// The lookup by tag runs every frame, so AchivementMenu uses whichever manager was found
		// most recently.
		achievementSystem = GameObject.FindWithTag ("AchievementManager").GetComponent<AchievementManager>();
	}

    public void NewGame()
    {
        audio.Play();
        MadLevel.LoadLevelByName("ChopperHeroLevelSelect");
    }

	public void MainMenu()
	{
		audio.Play();
		MadLevel.LoadLevelByName("MainMenu");
	}

    public void Credits()
    {
        audio.Play();
        MadLevel.LoadLevelByName("Credits");
    }
    public	void	AchivementMenu()
	{
		audio.Play();
		achievementSystem.Activate();
    }

	/// <summary>
	/// These keys are the ones the in-game menu reads at Start: 0 is normal, 1 is realistic.
	/// </summary>
	public	void	NormalDifficulty()
	{
		PlayerPrefs.SetInt("difficulty",0);
		PlayerPrefs.Save();
	}
	public	void	RealisticDifficulty()
	{
		PlayerPrefs.SetInt("difficulty",1);
		PlayerPrefs.Save();
	}

    public void ActivateCanvas()
    {
        credits.SetActive(true);
        canvas.SetActive(false);
    }
    public void ActivateCanvasCreditSecond()
    {
        credits.SetActive(false);
        creditsContinued.SetActive(true);
    }

    public void ActivateCanvasCreditThird()
    {
        creditsContinued.SetActive(false);
        creditsLastPart.SetActive(true);
    }

    public void CreditExit()
    {
        creditsLastPart.SetActive(false);
        canvas.SetActive(true);
    }

}
