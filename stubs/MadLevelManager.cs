// Stand-in for MadLevelManager (a level-select package), written from its callers. Scenes are not
// written, so the host sets up the levels in order, each with its type and its extension scenes;
// loading goes through the engine stand-in. The profile keeps its values in PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Other, Level, Extra }

		public class Entry
		{
			public string name;
			public Type type;
			public string[] extensions;

			public Entry(string name, Type type, params string[] extensions)
			{
				this.name = name;
				this.type = type;
				this.extensions = extensions;
			}
		}

		/// <summary>The levels in order, as the host sets them up.</summary>
		public static readonly List<Entry> levels = new List<Entry>();

		static int extensionsPlayed;

		public static string currentLevelName { get; private set; }

		static Entry current => levels.Find(l => l.name == currentLevelName);

		public static bool hasExtension => current != null && current.extensions.Length > 0;

		public static bool CanContinue() => hasExtension && extensionsPlayed < current.extensions.Length;

		/// <summary>Loads the current level's next extension scene; the level stays the current one.</summary>
		public static void Continue() => Engine.LoadScene(current.extensions[extensionsPlayed++]);

		public static bool HasNext(Type type) => Next(type) != null;

		public static void LoadNext(Type type) => LoadLevelByName(Next(type).name);

		static Entry Next(Type type) => levels.Skip(levels.FindIndex(l => l.name == currentLevelName) + 1).FirstOrDefault(l => l.type == type);

		public static void LoadLevelByName(string levelName)
		{
			currentLevelName = levelName;
			extensionsPlayed = 0;
			Engine.LoadScene(levelName);
		}

		public static void ReloadCurrent() => LoadLevelByName(currentLevelName);
	}

	public static class MadLevelProfile
	{
		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			PlayerPrefs.SetInt(levelName + "/" + property, value ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static bool GetLevelBoolean(string levelName, string property) => PlayerPrefs.GetInt(levelName + "/" + property) == 1;

		public static void SetCompleted(string levelName, bool completed) => SetLevelBoolean(levelName, "completed", completed);

		public static bool IsLevelCompleted(string levelName) => GetLevelBoolean(levelName, "completed");
	}
}
