// Stand-in for the engine's own loop, which the engine keeps to itself: the player drives it a frame
// at a time and hands it the scene list and the builder that fills a scene. Not an engine API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<KeyValuePair<Object, float>> dying = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float clock;
		internal static string pending_level;

		// Set by the player: the scenes in build order, and what fills a scene when it loads.
		public static List<string> scenes = new List<string>();
		public static Action<string> build_scene;
		// Every line printed (script prints, errors, loads, URLs, ads, quit), for the tests.
		public static List<string> lines = new List<string>();
		public static bool quit;

		public static void say(string line)
		{
			lines.Add(line);
			Console.WriteLine(line);
		}

		// Back to a fresh start: no objects, no prefs, no input, time running.
		public static void reset()
		{
			objects.Clear();
			behaviours.Clear();
			dying.Clear();
			lines.Clear();
			pending_level = null;
			quit = false;
			clock = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Input.release();
			Input.end_frame();
			GUI.draws.Clear();
		}

		// Marks a hierarchy the player built as a prefab: kept out of the scene.
		public static GameObject to_prefab(GameObject go)
		{
			go.in_scene = false;
			foreach (Transform child in go.transform.children)
				to_prefab(child.gameObject);
			return go;
		}

		// The live objects of the scene, first created first.
		public static List<GameObject> live()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.in_scene && !go.destroyed)
					found.Add(go);
			return found;
		}

		// One frame: pending load, Start, FixedUpdate (while time runs), Update, OnGUI, destruction.
		public static void step()
		{
			if (pending_level != null)
				load(pending_level);
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				if (awake(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					call(behaviour, "Start");
				}
			if (Time.timeScale > 0)
				call_all("FixedUpdate");
			call_all("Update");
			GUI.draws.Clear();
			call_all("OnGUI");
			clock += Time.deltaTime;
			foreach (KeyValuePair<Object, float> entry in dying.ToArray())
				if (entry.Value <= clock)
				{
					dying.Remove(entry);
					remove(entry.Key);
				}
			Input.end_frame();
		}

		static bool awake(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.game_object.in_scene && !behaviour.gone;
		}

		static void call_all(string message)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				if (awake(behaviour) && behaviour.started)
				{
					if (message == "OnGUI")
					{
						GUI.depth = 0;
						GUI.color = new Color(1, 1, 1, 1);
						GUI.matrix = Matrix4x4.identity;
					}
					call(behaviour, message);
				}
		}

		static void call(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = find_method(behaviour.GetType(), message);
			if (method != null && method.GetParameters().Length == 0)
				invoke(behaviour, method, null);
		}

		// A message is found by name, public or not, virtual or not.
		internal static MethodInfo find_method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (method.Name == name && found == null)
						found = method;
			methods[key] = found;
			return found;
		}

		// As the engine does, an exception in a script is printed and the frame goes on.
		internal static void invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				string where = inner.StackTrace == null ? "" : inner.StackTrace.Split('\n')[0].Trim();
				say("error: " + inner.GetType().Name + ": " + inner.Message + " " + where);
			}
		}

		static void load(string level)
		{
			pending_level = null;
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			dying.Clear();
			Application.loadedLevel = scenes.IndexOf(level);
			Application.loadedLevelName = level;
			say("loaded " + level);
			build_scene(level);
		}

		internal static void destroy_later(Object obj, float seconds)
		{
			if (obj != null)
				dying.Add(new KeyValuePair<Object, float>(obj, clock + seconds));
		}

		static void remove(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component component = (Component)obj;
				component.destroyed = true;
				component.game_object.components.Remove(component);
				return;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			remove_tree(go);
		}

		static void remove_tree(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component component in go.components)
				if (component is MonoBehaviour)
					behaviours.Remove((MonoBehaviour)component);
			foreach (Transform child in go.transform.children)
				remove_tree(child.gameObject);
		}

		// Instantiate: a deep copy whose references into the original's hierarchy point into the copy.
		internal static GameObject copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = copy_tree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						field.SetValue(pair.Value, copy_value(field.GetValue(pair.Key), map));
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			return root;
		}

		static GameObject copy_tree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.rotation = original.transform.rotation;
			go.transform.localScale = original.transform.localScale;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component component in original.components)
				if (!(component is Transform))
					map[component] = go.AddComponent(component.GetType());
			foreach (Transform child in original.transform.children)
				copy_tree(child.gameObject, go.transform, map);
			return go;
		}

		static object copy_value(object value, Dictionary<Object, Object> map)
		{
			Object found;
			if (value is Object && map.TryGetValue((Object)value, out found))
				return found;
			Array array = value as Array;
			if (array == null)
				return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++)
				if (array.GetValue(i) is Object && map.TryGetValue((Object)array.GetValue(i), out found))
					array.SetValue(found, i);
			return array;
		}
	}
}
