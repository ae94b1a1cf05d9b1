/*
 * Runs the in-game menu and mission state. Rescues and debris drop-off lead to Win, while Lose is
 * called from outside. Win, Lose, Pause and ad display freeze the game with timeScale 0, and the
 * menu actions that leave or resume restore it to 1. Control mode and difficulty come from
 * PlayerPrefs at Start, and switching control mode writes the choice back. Level progress is
 * stored through MadLevelProfile for the current level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using MadLevelManager;

public class CsInGameMenu : MonoBehaviour {

	[SerializeField] private string gameId = "YOUR_GAME_ID";

	public	int		civilianSaved;
	public	int		totalCivilian;
	public	int		civilian;
	public	string	guiMode = "InGame";
	public	bool	gameActive = true;
	public	bool	noDebris = true;
	public	bool	debrisDroppedOff;
	public	int		totalFire;
	public	int		fireExtinguished;
	public	bool	noMoreFire;
	public	int		points;
    public  bool	completed;

	public	GameObject	pauseMenu;
	public	GameObject	winMenu;
	public	GameObject	loseMenu;
	public	GameObject	controller;

	public	bool			missionCompleted;
	public	AudioSource		audio;
	public	AudioClip		clickAudio;
	public	CsAudioManager	audioManager;

	public	CsharpChopper	chopper;
	public	GameObject		controlChoice;

	public	float	turnAroundSpeedTilt = 13;
	public	float	turnAroundSpeedJoystick = 10;
	public	float	downSpeedTilt = -5000;
	public	float	downSpeedJoystick = -7000;


	public GameObject		knobJoystickGreen;
	public GameObject		knobJoystickRed;
	public GameObject		knobTiltGreen;
	public GameObject		knobTiltRed;

    public CsTypeAchievement achievementType;
    public GameObject radarCasualty;
    public GameObject radarBase;

    void Awake()
    {
        // Ads are initialised before any Start runs, and the frame rate is capped at 30.
        Advertisement.Initialize(gameId, true);
        Application.targetFrameRate = 30;
    }
    void Start () 
	{
		// Every later audio.Play uses this click sound.
		audio.clip = clickAudio;

		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run gets joystick controls
		// and normal difficulty.
		int controls = PlayerPrefs.GetInt ("joystick");
		int difficulty = PlayerPrefs.GetInt("difficulty");

        // The flag is set to the opposite of the wanted mode first, because each Activate method
        // only acts when switching away from the current mode. For example, a stored 1 sets the
        // flag true, so ActivateTilt passes its check and turns tilt on.
        if (controls == 1)
		{
			chopper.ActivateJoystick = true;
			ActivateTilt ();
		}
		else
		{
			chopper.ActivateJoystick = false;
			ActivateJoystick();
		}
        // A difficulty other than 0 or 1 leaves the radar as it is in the scene.
        if (difficulty == 0)
        {
            radarCasualty.SetActive(true);
        }
        if (difficulty == 1)
        {
            radarCasualty.SetActive(false);
        }
  
    }
	
	// Update is called once per frame
	void Update () 
	{
		// With totalFire 0, this is true on the first frame, because fireExtinguished also starts
		// at 0.
		if (gameActive && fireExtinguished == totalFire)
		{
			noMoreFire = true;
		}     
	}

	public	void	CivilianRescued()
	{
		civilian += 1;
		civilianSaved += 1;
        achievementType.CasualtySaved();
		
		// For example, with totalCivilian 3, the third call reaches 3 and wins the mission.
		if (civilianSaved == totalCivilian)
		{
			missionCompleted = true;
			Win ();
		}
	}
	public	void	DebrisSecured()
	{
		// Both flags must be set elsewhere before this call can win.
		if (debrisDroppedOff == true && noDebris == false)
		{
			Win ();
		}
	}

	public	void	Win()
	{
		audioManager.WinMusic();
		missionCompleted = true;
		// Stopping time freezes physics and scaled timers behind the win menu until a menu action
		// sets timeScale back.
		Time.timeScale = 0;
		winMenu.SetActive(true);
		controller.SetActive(false);
		MarkLevelCompleted ();
	}

	public	void	Lose()
	{
		audioManager.LoseMusic();
		missionCompleted = false;
		Time.timeScale = 0;
		loseMenu.SetActive(true);
		controller.SetActive(false);
	}

	public	void	EarnStar(string name)
	{
        // Stores a named boolean on the current level's profile entry.
        MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, name, true);

    }

	public	void	MarkLevelCompleted()
	{
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		completed = true;
	}

	public	void	Pause()
	{
		audio.Play();
		pauseMenu.SetActive(true);
		gameActive = false;
		Time.timeScale = 0f;
	}
	public	void	Continue()
	{
		audio.Play();
		gameActive = true;
		controlChoice.SetActive(false);
		pauseMenu.SetActive(false);
		Time.timeScale = 1;
	}
	public	void	MainMenu()
	{
		audio.Play();
        MadLevelManager.MadLevel.LoadLevelByName("MainMenu"); 
		Time.timeScale = 1;
	}
	public	void	ReplayLevel()
	{
		audio.Play();
		Time.timeScale = 1;
		MadLevelManager.MadLevel.ReloadCurrent();
	}
	public	void	NextLevel()
	{
        
		audio.Play();
		Time.timeScale = 1;
		// A level extension that can continue takes priority. If neither branch applies, only the
		// time scale is restored.
		if (MadLevel.hasExtension && MadLevel.CanContinue()) {
			MadLevel.Continue();
		} else if (MadLevel.HasNext (MadLevel.Type.Level)) {
			MadLevel.LoadNext (MadLevel.Type.Level);
		}
	}

	public	void	ControllerMenu()
	{
		controlChoice.SetActive(true);
		audio.Play();
	}

	/// <summary>
	/// Tilt hides the on-screen controller and uses tilt speeds. It stores 1 so the next Start
	/// restores tilt.
	/// </summary>
	public	void	ActivateTilt()
	{
		if (chopper.ActivateJoystick == true)
		{
			audio.Play();
			chopper.ActivateJoystick = false;
			knobTiltGreen.SetActive(true);
			knobJoystickRed.SetActive(true);
			knobTiltRed.SetActive(false);
			knobJoystickGreen.SetActive(false);
			controller.SetActive(false);
			chopper.turnAroundSpeed = turnAroundSpeedTilt;
			chopper.down = downSpeedTilt;
			PlayerPrefs.SetInt("joystick",1);
			PlayerPrefs.Save();
		}
	}
	public	void	ActivateJoystick()
	{
		if (chopper.ActivateJoystick != true)
		{
			audio.Play();
			chopper.ActivateJoystick = true;
			knobTiltGreen.SetActive(false);
			knobJoystickRed.SetActive(false);
			knobTiltRed.SetActive(true);
			knobJoystickGreen.SetActive(true);
			controller.SetActive(true);
			chopper.turnAroundSpeed = turnAroundSpeedJoystick;
			chopper.down = downSpeedJoystick;
			PlayerPrefs.SetInt("joystick",0);
			PlayerPrefs.Save();
		}
	}

    public void ShowAd()
    {
        audio.Play();
        // The coroutine freezes time at once, before the ad is shown. If no ad is ready, it finds
        // isShowing false after one frame and goes on to the next level.
        StartCoroutine(WaitForAd());
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    /// <summary>
    /// Shows the zone's ad with default options, only if that zone is ready. Nothing here acts on
    /// the result.
    /// </summary>
    public void ShowRewardAd(string zone = "rewardedVideoZone")
    {
        audio.Play();
        ShowOptions options = new ShowOptions();

        if (Advertisement.IsReady(zone))
            Advertisement.Show(zone, options);
    }

    /// <summary>
    /// Waits one frame so isShowing can turn true, then waits for the ad to close before setting
    /// time back to normal and loading the next level.
    /// </summary>
    IEnumerator WaitForAd()
    {
        Time.timeScale = 0f;

        yield return null;

        // Waiting with yield return null keeps working at timeScale 0, where timed waits would
        // stall.
        while (Advertisement.isShowing)
            yield return null;

        // The next level runs at normal speed, even when the ad was shown from the frozen win menu.
        Time.timeScale = 1;
        if (MadLevel.hasExtension && MadLevel.CanContinue()) {
			MadLevel.Continue();
		} else if (MadLevel.HasNext (MadLevel.Type.Level)) {
			MadLevel.LoadNext (MadLevel.Type.Level);
		}
	}
}
