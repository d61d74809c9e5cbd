// Stand-in for the engine's input (Input, Touch, TouchPhase, KeyCode): the player sets the pointer,
// the button, the touches and the held keys before each frame; the Down calls compare with the frame
// before.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		LeftShift,
		F12,
	}

	public static class Input
	{
		// Set by the player.
		public static Vector3 mousePosition { get; set; }
		public static bool mouse_held;
		public static Touch[] touches { get; set; } = new Touch[0];
		public static HashSet<string> keys = new HashSet<string>();

		static bool mouse_held_before;
		static HashSet<string> keys_before = new HashSet<string>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouse_held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetMouseButton(button) && !mouse_held_before;
		}

		public static bool GetKey(string name)
		{
			return keys.Contains(name);
		}

		public static bool GetKey(KeyCode key)
		{
			return GetKey(key_name(key));
		}

		public static bool GetKeyDown(string name)
		{
			return keys.Contains(name) && !keys_before.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKeyDown(key_name(key));
		}

		static string key_name(KeyCode key)
		{
			return key == KeyCode.LeftShift ? "left shift" : key.ToString().ToLower();
		}

		// No button, touch or key held.
		public static void release()
		{
			mouse_held = false;
			touches = new Touch[0];
			keys.Clear();
		}

		internal static void end_frame()
		{
			mouse_held_before = mouse_held;
			keys_before = new HashSet<string>(keys);
		}
	}
}
