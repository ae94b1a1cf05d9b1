/*
 * Reads game state and asks AchievementManager to grant achievements. Update runs every check each
 * frame, so a condition that stays true requests the same achievement again on every frame. The
 * rescue and fire counts rise only through CasualtySaved and FireExtinguished, which write them to
 * PlayerPrefs at once, and Start loads them back. The counts and flags engineRestart, darkCloud,
 * lightningStrike, surviveDam and surviveSinkingship are only read in this class; nothing here
 * changes them.
 */
using UnityEngine;

public class CsTypeAchievement : MonoBehaviour {

	//Achievement name
	public string achievementName, achievementNoFuel, achievementTenRescuedCivilians, achievementFiftyRescuedCivilians, achievementOneHundredCivilians, achievementTenFires, achievementThirtyFires, achievementFiftyFires, achievementLowFuel, achievementLowHealth, achievementLowFuelAndHealth, achievementLigthning, achievementFlyThroughDarkCloud, achievementRestartEngineThreeTimes, achievementRestartEngineFiveTimes, achievementHitNoClouds, achievementMissTheCargoShip, achievementFlyCloseToPlane, achievementSurviveDamExplosion, achievementSurviveSinkingShip, achievementLastLevelNoDamage, achievementSecretLevel;

	public int engineRestart;

	public int darkCloud;

	public int  lightningStrike;

	public bool surviveDam;

	public bool surviveSinkingship;

	/// <summary>
	/// Seconds left before the high-altitude achievement is requested.
	/// </summary>
	public float timer = 20.0f;

	//Reference UI GameObject
	public EnergyBar healthBar, fuelBar;

	public int casualtySaved;

	public int fireExtinguished;

	public int points;

	public CsharpChopper chopper;

	public CsInGameMenu GUI;

	void Awake () 

		{



		}

	/// <summary>
	/// Start runs before the first Update, so the count checks see the saved totals. A saved count
	/// of exactly 10 requests its achievement on the first frame.
	/// </summary>
	void Start()
	{
	Load();
	}

	void Update () 

		{
		HighAltitude();

		DarkCloudCollision();

		FlyBelowPlane();

		LightningHit();

		RestartEngine();

		CargoShip();

		SurviveDam();

		SurviveSinking();

		SecretLevel();

		//If remaining health is 5 or below
		if (GUI.missionCompleted == true && healthBar.valueCurrent <=5)
		{

	
				AchievementManager.Instance.EarnAchievement(achievementLowHealth);

		}

		if (GUI.missionCompleted == true && fuelBar.valueCurrent <=5)
		{


				AchievementManager.Instance.EarnAchievement(achievementLowFuel);

		}

		// The tests use ==, so an achievement is earned only while the count sits exactly at 10,
		// 50 or 100. A count that skips a value never earns it.
		if (casualtySaved == 10)
		{


				AchievementManager.Instance.EarnAchievement(achievementTenRescuedCivilians);

		
		}

		if (casualtySaved == 50)
		{
				
		
 				AchievementManager.Instance.EarnAchievement(achievementFiftyRescuedCivilians);

		
		}

		if (casualtySaved == 100)
		{
			
		
				AchievementManager.Instance.EarnAchievement(achievementOneHundredCivilians);

		
		}

		if (fireExtinguished == 10)
		{
			
		
				AchievementManager.Instance.EarnAchievement(achievementTenFires);

		
		}

		if (fireExtinguished == 30)
		{
						
		
				AchievementManager.Instance.EarnAchievement(achievementThirtyFires);

		
		}

		if (fireExtinguished == 50)
		{
		
		
				AchievementManager.Instance.EarnAchievement(achievementFiftyFires);


		
		}
	}

	void Save()
	{

	// These two counts persist between sessions, and Load reads them back at Start. A missing key
	// gives 0.
	PlayerPrefs.SetInt("fireExtinguished", fireExtinguished);

	PlayerPrefs.SetInt("casualtySaved", casualtySaved);

	PlayerPrefs.Save();
	}

	void Load()
	{
	casualtySaved = PlayerPrefs.GetInt("casualtySaved");

	fireExtinguished = PlayerPrefs.GetInt("fireExtinguished");

	}

	/// <summary>
	/// Saving after each increment keeps the stored total current, even if the session ends before
	/// any other save.
	/// </summary>
	public void CasualtySaved()
	{

	casualtySaved++;

	Save();

	}

	public void FireExtinguished()
	{

	fireExtinguished++;

	Save();
	}

	public void HighAltitude()

		{
		if (chopper.highAltitude == true)
		{

		// The first countdown lasts 20 seconds. Every later one lasts 10, because leaving high
		// altitude resets the timer to 10.
		timer -= Time.deltaTime;

		// The timer is not reset while the chopper stays high, so after it reaches 0 the request
		// repeats every frame until the chopper leaves high altitude.
		if (timer <=0)
		{


				AchievementManager.Instance.EarnAchievement(achievementName);

		}
		}

		if (chopper.highAltitude == false)
		{
		timer = 10;
		}
		}

	public void CargoShip()
		{

			if (chopper.flewInFrontOfCargo == true)
			{
		
				AchievementManager.Instance.EarnAchievement(achievementMissTheCargoShip);

			}
		}

public void SurviveDam()
		{
		
			if (surviveDam == true)
			{

				AchievementManager.Instance.EarnAchievement(achievementSurviveDamExplosion);

			}

		}
public void SurviveSinking()
		{
		
			if (surviveSinkingship == true)
			{

				AchievementManager.Instance.EarnAchievement(achievementSurviveSinkingShip);

			}

		}

	public void DarkCloudCollision()
		{

		// The dark cloud count only matters once the mission is completed. With 3 or more clouds
		// at that point, the request repeats every frame.
		if (GUI.missionCompleted == true && darkCloud >= 3)
		{

		AchievementManager.Instance.EarnAchievement(achievementFlyThroughDarkCloud);


		}
		}

	public void FlyBelowPlane()
		{

		if (chopper.flewBelowTheAircraft == true)

		{
		
				AchievementManager.Instance.EarnAchievement(achievementFlyCloseToPlane);

		}
		}

	public void LightningHit()
		{
		// This test uses == 3, so a fourth strike stops the request.
		if (lightningStrike == 3)
		{

				AchievementManager.Instance.EarnAchievement(achievementLigthning);


		}
		}

	/// <summary>
	/// Update never calls this method, and it grants the achievement without checking anything.
	/// </summary>
	public void NoDamageLastLevel()
		{
		
				AchievementManager.Instance.EarnAchievement(achievementLastLevelNoDamage);

		
		}

	public void RestartEngine()
		{
		if (engineRestart >=3)
		{
		
				AchievementManager.Instance.EarnAchievement(achievementRestartEngineThreeTimes);

		
		}

		// Five or more restarts also satisfy the three-restart check above, so both achievements
		// are requested.
		if (engineRestart >=5)
		{
		
				AchievementManager.Instance.EarnAchievement(achievementRestartEngineFiveTimes);

		
		}
		}

	public void SecretLevel()
		{

		//Collect points to the tune of 100
		points = PlayerPrefs.GetInt ("Points");

		if (points >= 100)
			{

				AchievementManager.Instance.EarnAchievement(achievementSecretLevel);

		
			}

		}
}
