using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the achievements across scenes: each is earned once, saved in PlayerPrefs under its name so
/// that it lasts, and shown when earned. Activate opens the achievement menu.
/// </summary>
public class AchievementManager : MonoBehaviour {

	public	static	AchievementManager	Instance;

	public	GameObject	achievementMenu;
	public	GameObject	achievementEarned;
	public	Text		achievementLabel;

	void Awake ()
	{
		// One manager is kept across scene loads; a scene that brings another one drops it.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public	void	EarnAchievement(string name)
	{
		if (PlayerPrefs.GetInt("Achievement " + name) == 1)
		{
			return;
		}
		PlayerPrefs.SetInt("Achievement " + name, 1);
		PlayerPrefs.Save();
		achievementLabel.text = name;
		achievementEarned.SetActive(true);
	}

	public	void	Activate()
	{
		achievementMenu.SetActive(true);
	}
}
