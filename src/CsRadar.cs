using UnityEngine;

public class CsRadar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Empty and never called, so the class does nothing.
	/// </summary>
	void	radar()
	{
	}
}
