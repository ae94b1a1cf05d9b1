// Stand-ins for the outside packages the scripts use, written from their callers:
// EnergyBar (the bars), CFInput and ETCInput (touch controls: they hand on to Input, which the host
// sets), the screen effects CameraFilterPack_FX_EarthQuake, CameraFilterPack_FX_Glitch1 and
// PostprocessStarter (a renderer's part: only their enabled flag), and LogicRopeWithCoil (the rope).
using UnityEngine;

/// <summary>A bar of whole values that the scripts read and write.</summary>
public class EnergyBar : MonoBehaviour
{
	public int valueCurrent;
	public int valueMax;
}

public static class CFInput
{
	public static bool GetButton(string name) => Input.GetButton(name);
}

public static class ETCInput
{
	public static float GetAxis(string name) => Input.GetAxis(name);
}

public class CameraFilterPack_FX_EarthQuake : MonoBehaviour { }

public class CameraFilterPack_FX_Glitch1 : MonoBehaviour { }

namespace UnityStandardAssets.ImageEffects
{
	public class PostprocessStarter : MonoBehaviour { }
}

/// <summary>The rope that carries loads: it only holds what hangs from it.</summary>
public class LogicRopeWithCoil : MonoBehaviour
{
	public bool debris;
	public bool GameObjectIsAttached;
}
