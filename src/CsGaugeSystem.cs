/*
 * Each physics step shows the low-fuel label at fuel 20 or below. It shows the engine-failure
 * label at zero power and hides it again only at full power. Nothing here hides the low-fuel
 * label.
 */
using UnityEngine;

public class CsGaugeSystem : MonoBehaviour {

	public	GameObject lowFuelLabel;
	public	GameObject warningHealthLabel;
	public	GameObject failureEngineLabel;
	public	EnergyBar health;
	public	EnergyBar fuel;
	public	EnergyBar power;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (health.valueCurrent <= 20)
		{

		}
		if (fuel.valueCurrent <= 20)
		{
			lowFuelLabel.SetActive(true);
		}
		if (power.valueCurrent == 0 )
		{
			failureEngineLabel.SetActive(true);
		}
		if (power.valueCurrent == power.valueMax)
		{
		   failureEngineLabel.SetActive(false);
		}
	}
}
