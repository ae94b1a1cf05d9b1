using UnityEngine;

public class CsEngineStall : MonoBehaviour {
    
	public EnergyBar engineStall;

	// Use this for initialization
	void Start () 
	{
		engineStall = GameObject.FindWithTag ("EngineStall").GetComponent<EnergyBar>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only reports reaching the maximum; it neither clamps nor resets the value.
		if (engineStall.valueCurrent == engineStall.valueMax)
		{
			print("max");
		}
		if (Input.GetKeyDown("z"))
		{
			engineStall.valueCurrent += 1;
		}
	}

	/// <summary>
	/// Each call adds one to the engine stall bar, the same as pressing z.
	/// </summary>
	public void KickStartEngine()
	{
		engineStall.valueCurrent += 1;
	}
}
