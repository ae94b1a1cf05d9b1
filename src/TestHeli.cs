using System;
using UnityEngine;

/// <summary>
/// Holds no behaviour; every callback is empty.
/// </summary>
[Serializable]
public class TestHeli : MonoBehaviour
{
	public virtual void Start() //Called in the first frame
	{
	}

	public virtual void Update() //Runs every frame
	{
	}
}
