/*
 * Once the casualties bar is full, shows the fly-back text and home arrow, then after three
 * seconds plays the head-back audio and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsFlyBack : MonoBehaviour {

	public	EnergyBar	casualties;
	public	GameObject	flyBackText;
	public	CsAudioManager audioManager;
	public GameObject HomeArrow;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (casualties.valueCurrent == casualties.valueMax)
		{
			StartCoroutine("Text");
			HomeArrow.SetActive (true);
		}	
	}

	IEnumerator	Text()
	{
		flyBackText.SetActive(true);
		yield return new WaitForSeconds(3f);
		audioManager.TimeToHeadBack();   
		Destroy(gameObject);
	}
}
