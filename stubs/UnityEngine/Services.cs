// Stand-in for the Unity engine's services: time, input (set by the host), the application and its
// scene loads, PlayerPrefs (kept in memory, written to a file on Save), the log and vibration.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
	}

	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>(), buttons = new HashSet<string>();
		internal static readonly Dictionary<string, int> keyDownFrame = new Dictionary<string, int>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 acceleration { get; internal set; }

		public static bool GetKey(string name) => keys.Contains(name);

		/// <summary>True only in the frame the key went down.</summary>
		public static bool GetKeyDown(string name) => keys.Contains(name) && keyDownFrame[name] == Engine.frameCount;

		public static bool GetButton(string name) => buttons.Contains(name);

		/// <summary>
		/// An axis that is not set up gives 0 in this stub, unlike Unity, which throws.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Opens nothing in this stub, unlike Unity; the URL is only stored on Engine and logged.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.OpenedUrl = url;
			Debug.Log("Open " + url);
		}

		public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadAsync(name);
	}

	/// <summary>A scene load that goes a quarter further each frame, and loads the scene when it is done.</summary>
	public class AsyncOperation
	{
		internal readonly string scene;

		internal AsyncOperation(string scene) => this.scene = scene;

		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal void Tick()
		{
			progress = Math.Min(1, progress + 0.25f);
			if (progress < 1) return;
			isDone = true;
			Engine.Loaded(this);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string file;

		static PlayerPrefs() => Load(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var cut = line.LastIndexOf('\t');
				values[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
			}
		}

		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Handheld
	{
		/// <summary>
		/// Counts calls in this stub instead of vibrating the device.
		/// </summary>
		public static void Vibrate() => Engine.Vibrations++;
	}
}
