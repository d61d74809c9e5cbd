using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

// The engine's part: screen 800x480 on the editor's platform, the scene list, and the typed
// commands, in GUI coordinates (x from the left, y from the top, in pixels).
public static class game
{
	public static void start()
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		engine.reset();
		Screen.width = 800;
		Screen.height = 480;
		Application.platform = RuntimePlatform.WindowsEditor;
		engine.scenes = scenes.names();
		engine.build_scene = scenes.build;
		Application.LoadLevel("menu_base");
		engine.step();
	}

	public static void command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "frames":
				frames(number(words, 1));
				break;
			case "mouse":
				point(number(words, 1), number(words, 2));
				break;
			case "click":
				point(number(words, 1), number(words, 2));
				Input.mouse_held = true;
				frames(1);
				Input.mouse_held = false;
				frames(1);
				break;
			case "tap":
				touch(number(words, 1), number(words, 2), TouchPhase.Began);
				touch(number(words, 1), number(words, 2), TouchPhase.Ended);
				break;
			case "swipe":
				touch(number(words, 1), number(words, 2), TouchPhase.Began);
				touch(number(words, 3), number(words, 2), TouchPhase.Moved);
				touch(number(words, 3), number(words, 2), TouchPhase.Ended);
				break;
			case "key":
				key(words);
				break;
			case "add":
				Type script = typeof(controller_s).Assembly.GetType(words[1]);
				if (script == null)
					engine.say("no script " + words[1]);
				else
					new GameObject(words[1]).AddComponent(script);
				break;
			case "objects":
				foreach (GameObject go in engine.live())
					engine.say(go.name + " " + go.transform.position);
				break;
			case "draws":
				foreach (gui_draw draw in GUI.draws)
					engine.say(draw.ToString());
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.all)
					engine.say(pref.Key + " = " + pref.Value);
				break;
			default:
				engine.say("unknown command: " + line);
				break;
		}
	}

	static int number(string[] words, int index)
	{
		return int.Parse(words[index]);
	}

	// Runs frames with what is held now, stopping when the game quits.
	public static void frames(int count)
	{
		for (int i = 0; i < count && !engine.quit; i++)
			engine.step();
	}

	static void point(int x, int y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
	}

	static void touch(int x, int y, TouchPhase phase)
	{
		Touch finger = new Touch();
		finger.position = new Vector2(x, Screen.height - y);
		finger.phase = phase;
		Input.touches = new Touch[] { finger };
		frames(1);
		Input.touches = new Touch[0];
	}

	// key NAME[+NAME...] [N]: the keys held N frames, then released a frame (names may hold a
	// space: "left shift").
	static void key(string[] words)
	{
		int count = 1;
		int last = words.Length;
		if (words.Length > 2 && int.TryParse(words[words.Length - 1], out count))
			last--;
		else
			count = 1;
		string names = string.Join(" ", words, 1, last - 1);
		foreach (string name in names.Split('+'))
			Input.keys.Add(name);
		frames(count);
		Input.keys.Clear();
		frames(1);
	}
}
