// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members the scripts call, plus the few the player uses to build
// scenes (marked). No rendering, sound or physics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string object_name = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return object_name; }
			set { object_name = value; }
		}

		// True once a Destroy has taken effect; such an object compares equal to null.
		internal virtual bool gone
		{
			get { return destroyed; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool a_null = (object)a == null || a.gone;
			bool b_null = (object)b == null || b.gone;
			if (a_null || b_null)
				return a_null && b_null;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			engine.destroy_later(obj, t);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Any original that is not a GameObject throws InvalidCastException here; Unity's
			// Instantiate also copies a component and returns the copy's matching component.
			return engine.copy((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string can be assigned here; Unity throws when the tag is not defined in its tag
		/// list.
		/// </summary>
		public string tag = "Untagged";
		// False for the player's prefabs: never found, never messaged.
		internal bool in_scene = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			engine.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// The player attaches components, as the editor does.
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.game_object = this;
			components.Add(component);
			if (component is MonoBehaviour)
				engine.behaviours.Add((MonoBehaviour)component);
			return component;
		}

		public Component GetComponent(string type)
		{
			foreach (Component component in components)
				if (component.GetType().Name == type)
					return component;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		// Root first, then each child's subtree in turn.
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			collect(this, type, found);
			return found.ToArray();
		}

		static void collect(GameObject go, Type type, List<Component> found)
		{
			foreach (Component component in go.components)
				if (type.IsInstanceOfType(component))
					found.Add(component);
			foreach (Transform child in go.transform.children)
				collect(child.gameObject, type, found);
		}

		public void SendMessage(string methodName)
		{
			send(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			send(methodName, new object[] { value });
		}

		void send(string method_name, object[] value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component is MonoBehaviour ? engine.find_method(component.GetType(), method_name) : null;
				if (method == null)
					continue;
				received = true;
				ParameterInfo[] parameters = method.GetParameters();
				object[] args = null;
				if (parameters.Length == 1)
				{
					object arg = value == null ? null : value[0];
					if (arg is IConvertible && parameters[0].ParameterType.IsPrimitive)
						arg = Convert.ChangeType(arg, parameters[0].ParameterType);
					args = new object[] { arg };
				}
				engine.invoke(component, method, args);
			}
			if (!received)
				engine.say("error: SendMessage " + method_name + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in engine.live())
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag never assigned just gives an empty array here; Unity throws when the tag is
			// not defined.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in engine.live())
				if (go.tag == tag)
					found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject game_object;

		public GameObject gameObject { get { return game_object; } }
		public Transform transform { get { return game_object.transform; } }
		public Renderer renderer { get { return game_object.renderer; } }
		public AudioSource audio { get { return game_object.audio; } }
		public ParticleEmitter particleEmitter { get { return game_object.particleEmitter; } }
		public Camera camera { get { return game_object.camera; } }

		public override string name
		{
			get { return game_object.name; }
			set { game_object.name = value; }
		}

		internal override bool gone
		{
			get { return destroyed || game_object.destroyed; }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			engine.say(message == null ? "Null" : message.ToString());
		}
	}

	// Children move with their parent (translation only); rotation is kept as Euler angles.
	public sealed class Transform : Component
	{
		Transform parent_transform;
		internal List<Transform> children = new List<Transform>();
		Vector3 euler;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parent_transform == null ? localPosition : parent_transform.position + localPosition; }
			set { localPosition = parent_transform == null ? value : value - parent_transform.position; }
		}

		// Keeps the world position, as the engine does.
		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				Vector3 world = position;
				if (parent_transform != null)
					parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(euler.x, euler.y, euler.z); }
			set { euler = value.eulerAngles; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			euler = euler + new Vector3(xAngle, yAngle, zAngle);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
