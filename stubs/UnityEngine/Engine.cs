// Stand-in for the Unity engine, which cannot run here; written from the game's scripts, not from
// Unity. One in-memory scene, the members the scripts call, and the frame step, message calls and
// input that the host's part (the example, the tests) drives in place of Unity's player loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host calls Step once per frame, and it runs FixedUpdate, Update and OnGUI exactly once
	/// each, where Unity can run FixedUpdate zero or several times and OnGUI several times per
	/// frame.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();

		// One frame: Start once, the mouse click as OnMouseDown, then FixedUpdate, Update, OnGUI to
		// the behaviours that have started.
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Send("Start");
			if (Input.GetMouseButtonDown(0) && Camera.main != null)
			{
				Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				GameObject hit = scene.Find(o => o.GetComponent<Collider2D>() != null && o.GetComponent<Collider2D>().OverlapPoint(point));
				if (hit != null)
					hit.SendMessage("OnMouseDown");
			}
			Send("FixedUpdate");
			Send("Update");
			GUI.labels.Clear();
			Send("OnGUI");
			Input.touches.Clear();
			Input.keys.Clear();
			Input.clicked = false;
		}

		static void Send(string message)
		{
			foreach (GameObject o in scene.ToArray())
				foreach (Component c in o.components.ToArray())
				{
					MonoBehaviour behaviour = c as MonoBehaviour;
					if (behaviour == null || !scene.Contains(o))
						continue;
					if (message == "Start" && !behaviour.started)
					{
						behaviour.started = true;
						Call(behaviour, message, null);
					}
					else if (message != "Start" && behaviour.started)
						Call(behaviour, message, null);
				}
		}

		// Calls a message by name, public or private, as Unity does.
		internal static void Call(Component target, string message, object argument)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}
	}

	public class GameObject
	{
		public string tag = "Untagged";
		public GameObject parent;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject()
		{
			Engine.scene.Add(this);
		}

		public T AddComponent<T>(T component = null) where T : Component, new()
		{
			component = component ?? new T();
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.started = false;
				Engine.Call(behaviour, "Awake", null);
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T)
					return c as T;
			return null;
		}

		public T GetComponentInParent<T>() where T : class
		{
			for (GameObject o = this; o != null; o = o.parent)
				if (o.GetComponent<T>() != null)
					return o.GetComponent<T>();
			return null;
		}

		/// <summary>
		/// A message that no component has is skipped silently, unlike Unity, whose SendMessage by
		/// default logs an error.
		/// </summary>
		public void SendMessage(string message, object argument = null)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, message, argument);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.Find(o => o.tag == tag);
		}
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject();
			copy.tag = original.tag;
			copy.transform.position = position;
			foreach (Component c in original.components)
				copy.AddComponent(c.Copy());
			return copy;
		}

		public static void Destroy(GameObject obj)
		{
			// Removal happens at once here, while Unity delays destruction until after the current
			// Update loop.
			Engine.scene.Remove(obj);
		}
	}

	public class HideInInspector : Attribute {}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) {}
	}
}
