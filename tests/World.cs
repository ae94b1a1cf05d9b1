using System;
using System.IO;
using MadLevelManager;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in an empty world, with its own PlayerPrefs file.</summary>
public abstract class World : IDisposable
{
	protected World()
	{
		Engine.Reset();
		Engine.PlayerPrefsFile = Path.GetTempFileName();
		MadLevel.levels.Clear();
	}

	public void Dispose() => File.Delete(Engine.PlayerPrefsFile);

	protected static void Frames(int count, float dt = 0.02f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(dt);
	}

	protected static T Make<T>(string tag = "Untagged") where T : Component
		=> new GameObject(typeof(T).Name) { tag = tag }.AddComponent<T>();
}
