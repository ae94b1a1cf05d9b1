/*
 * Keeps the settings menu toggles and PlayerPrefs in step. Start reads the stored control mode and
 * difficulty and calls the matching method. That method shows the active marker, hides the other
 * and saves the same value back. Missing keys read as 0, giving joystick and normal difficulty.
 * Stored values other than 0 or 1 leave the markers as they are in the scene.
 */
using MadLevelManager;
using UnityEngine;

public class CsMainMenuSettings : MonoBehaviour {

	public	GameObject	difficultyNormalActive;
	public	GameObject	difficultyHardActive;
	public	GameObject	joystickActive;
	public	GameObject	tiltActive;
	public GameObject settingMenu;

	// Use this for initialization
	void Start () 
	{
		int controls = PlayerPrefs.GetInt ("joystick");
		int difficulty = PlayerPrefs.GetInt ("difficulty");

        if (controls == 1)
		{
			TiltControl();
		}
		if (controls == 0)
		{
			JoystickControl ();
		}
        if (difficulty == 0)
		{
			NormalDifficulty ();
		}
		if (difficulty == 1)
		{
			RealisticDifficulty ();
		}
    }
	public void SettingsMenu()
	{
		settingMenu.SetActive(true);
	}

	public void closeSettingMenu()
	{
		settingMenu.SetActive(false);
	}

	public	void	NormalDifficulty()
	{
		difficultyNormalActive.SetActive(true);
		difficultyHardActive.SetActive(false);
		PlayerPrefs.SetInt("difficulty",0);
		PlayerPrefs.Save();
	}

	public	void	RealisticDifficulty()
	{
		difficultyNormalActive.SetActive(false);
		difficultyHardActive.SetActive(true);
		PlayerPrefs.SetInt("difficulty",1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stores 1 for tilt, the value the in-game menu reads to start in tilt mode.
	/// </summary>
	public	void	TiltControl()
	{
		joystickActive.SetActive(false);
		tiltActive.SetActive(true);
		PlayerPrefs.SetInt("joystick",1);
		PlayerPrefs.Save();
	}
	public	void	JoystickControl()
	{
		joystickActive.SetActive(true);
		tiltActive.SetActive(false);
		PlayerPrefs.SetInt("joystick",0);
		PlayerPrefs.Save();
	}

}
