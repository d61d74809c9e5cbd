// Stand-in for the engine's Application, Screen, Time and PlayerPrefs: levels load at the start of
// the next frame; URLs and quitting are printed; prefs are kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsPlayer,
		WindowsEditor,
		Android,
	}

	public static class Application
	{
		// Set by the player.
		public static RuntimePlatform platform { get; set; }
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			if (engine.scenes.Contains(name))
				engine.pending_level = name;
			else
				engine.say("error: Level '" + name + "' couldn't be loaded");
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(engine.scenes[index]);
		}

		public static void OpenURL(string url)
		{
			engine.say("open url " + url);
		}

		public static void Quit()
		{
			engine.say("quit");
			engine.quit = true;
		}
	}

	public static class Screen
	{
		// Set by the player.
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;

		// One fixed step a frame.
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class PlayerPrefs
	{
		// Each key holds the type it was set with; the player lists them.
		public static SortedDictionary<string, object> all = new SortedDictionary<string, object>();

		public static string GetString(string key)
		{
			object value;
			return all.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static int GetInt(string key)
		{
			object value;
			return all.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetString(string key, string value)
		{
			all[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			all[key] = value;
		}

		public static void DeleteAll()
		{
			all.Clear();
		}
	}
}
