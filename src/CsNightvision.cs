/*
 * Night vision is toggled by a button. Update applies the flag every frame: it shows the matching
 * on or off indicator and enables the camera's post-process component only while night vision is
 * on.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CsNightvision : MonoBehaviour {

	public	GameObject nightvisionOn;
	public	GameObject nightvisionOff;
	public	bool		nightvision;
	public	PostprocessStarter nightvisionCamera;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (nightvision)
		{
			nightvisionOn.SetActive	(true);
			nightvisionOff.SetActive(false);
			nightvisionCamera.enabled = true;
		}
		else if (!nightvision)
		{
			nightvisionOn.SetActive	(false);
			nightvisionOff.SetActive(true);
			nightvisionCamera.enabled = false;
		}
	}


	/// <summary>
	/// Flips the flag. The indicators and camera change on the next Update.
	/// </summary>
	public	void	NightVisionButton()
	{
		if (nightvision == false)
		{
			nightvision = true;
		}
		else if (nightvision == true)
		{
			nightvision = false;
		}
	}
}
