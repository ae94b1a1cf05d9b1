/*
 * Awards stars when a mission ends. Start looks up the health and fuel bars by tag. Once the
 * menu's missionCompleted is true, Update sums both bars into score, writes the earned stars for
 * the current level to the level profile, and starts a coroutine that shows the matching star
 * images. Star pickups raise redStar and call AudioGoldStar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MadLevelManager;

public class CsTimer : MonoBehaviour {
	

	public CsInGameMenu GUI;

	public Text timerLabel;

	private float time;

	public int score;
	
	//UI GameObject
	public EnergyBar healthBar, fuelBar;

	//Calculate red star in the game
	public int redStar;
	
	/// <summary>
	/// Gold needs redStar to equal this exactly; a count above it does not match.
	/// </summary>
	public int numberOfRedStar = 1;

	public GameObject starGold, starSilver, starBronze;

	private float startTime,speedOfScale;

	//Speed of object
	public float speed = 1.0F;

	public AudioSource audio;

	public AudioClip starSound;

	// Use this for initialization
	void Start () 

		{

		healthBar = GameObject.FindWithTag("HealthBar").GetComponent<EnergyBar>();

		fuelBar = GameObject.FindWithTag("FuelBar").GetComponent<EnergyBar>();
		
		}

	// Update is called once per frame
	void Update ()
		{

		// Nothing here sets the flag back to false, so while it stays true this block runs, and
		// starts its coroutines, every frame.
		if (GUI.missionCompleted == true)

		{
		score = fuelBar.valueCurrent + healthBar.valueCurrent;

		// Gold depends only on red stars, and the score checks below still run, so gold can be
		// awarded together with silver or bronze in the same frame.
		if (redStar == numberOfRedStar)
			{
						
		MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
		MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_2", true);
		MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_3", true);
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		
		StartCoroutine(GoldAward());

		}

		// Example: fuel 60 plus health 70 gives 130, which earns silver; a score above 200 matches
		// neither score check.
		if (score <= 200 && score >= 100)
			{

		MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
		MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_2", true);
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		
		StartCoroutine(SilverAward());
		}

		if (score <= 99)
			{

		MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		
		StartCoroutine(BronzeAward());
            }
		}
	}

	
	IEnumerator GoldAward()

		{

		//Gold Star original scales
		Vector3 goldOriginalScale = starGold.transform.localScale;

		//Silver Star original scales
		Vector3 silverOriginalScale = starSilver.transform.localScale;

		//Bronze Star original scales
		Vector3 bronzeOriginalScale = starBronze.transform.localScale;


		Vector3 destinationScale = new Vector3(1.0f, 1.0f, 1.0f);

		float currentTime = 8f;

		//Scaling gold star UI to full scale
		starGold.SetActive(true);
		// Vector3.Lerp clamps its fraction to 0..1, so whenever the ratio is 1 or more the scale
		// jumps straight to 1,1,1 in one step.
		starGold.transform.localScale = Vector3.Lerp(goldOriginalScale, destinationScale, currentTime/time);

		//Scaling silver star UI to full scale
		starSilver.SetActive(true);
		starSilver.transform.localScale = Vector3.Lerp(silverOriginalScale, destinationScale, currentTime/time);

		//Scaling bronze star UI to full scale
		starBronze.SetActive(true);
		starBronze.transform.localScale = Vector3.Lerp(bronzeOriginalScale, destinationScale, currentTime/time);

		// The wait only ends the coroutine a second later; the scaling above has already happened.
		yield return new WaitForSeconds(1);

		}

	IEnumerator SilverAward()

		{

		//Silver Star original scales
		Vector3 silverOriginalScale = starSilver.transform.localScale;

		//Bronze Star original scales
		Vector3 bronzeOriginalScale = starBronze.transform.localScale;

		Vector3 destinationScale = new Vector3(1.0f, 1.0f, 1.0f);

		float currentTime = 8f;

		

		starSilver.SetActive(true);
		starSilver.transform.localScale = Vector3.Lerp(silverOriginalScale, destinationScale, currentTime/time);

		starBronze.SetActive(true);
		starBronze.transform.localScale = Vector3.Lerp(bronzeOriginalScale, destinationScale, currentTime/time);
		

		yield return new WaitForSeconds(1);

		}

	IEnumerator BronzeAward()

		{

		//Star original scales
		Vector3 bronzeOriginalScale = starBronze.transform.localScale;

		Vector3 destinationScale = new Vector3(1.0f, 1.0f, 1.0f);

		float currentTime = 8f;

		starBronze.SetActive(true);
		starBronze.transform.localScale = Vector3.Lerp(bronzeOriginalScale, destinationScale, currentTime/time);


		yield return new WaitForSeconds(1);

		}

	public void AudioGoldStar()

	{
	
	// Setting the clip before Play lets this shared source play the star sound.
	audio.clip = starSound;

	audio.Play();
	

	}
}
