// Stand-in for the Unity engine (see Engine.cs): components, values and static services that the
// game's scripts read; platform, screen, input and loaded level are set by the host's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		// Screen pixels to world units around the camera: the screen's height spans twice
		// orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x - Screen.width / 2f) * unit, centre.y + (point.y - Screen.height / 2f) * unit, centre.z);
		}

		// The inverse, for the host's presses on an object.
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 centre = transform.position;
			return new Vector3(Screen.width / 2f + (point.x - centre.x) * pixels, Screen.height / 2f + (point.y - centre.y) * pixels, 0);
		}
	}

	// A box of the given size around the object's position.
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);

		public bool OverlapPoint(Vector2 point)
		{
			Vector3 centre = transform.position;
			return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioSource : Component
	{
		public bool mute;
	}

	public class Sprite {}

	public class Texture2D {}

	public class GUIStyle {}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// The GUI's scale and a label's place are taken and not used: nothing is drawn.
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4();
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) {}
	}

	// The renderer's stand-in: the current frame's label texts, for a run to print.
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static bool enabled = true;
		public static List<string> labels = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style)
		{
			labels.Add(text);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float timeSinceLevelLoad;
	}

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;
		public static string loadedLevelName = "";
		// Set by the host, which builds the scene just loaded.
		public static Action sceneLoaded;

		public static void LoadLevel(int index)
		{
			Load(index, index.ToString());
		}

		public static void LoadLevel(string name)
		{
			Load(-1, name);
		}

		static void Load(int index, string name)
		{
			loadedLevel = index;
			loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Engine.scene.Clear();
			Console.WriteLine("[engine] LoadLevel " + name);
			if (sceneLoaded != null)
				sceneLoaded();
		}

		public static void Quit()
		{
			Console.WriteLine("[engine] Quit");
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public enum TouchPhase { Began, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Set by the host for the next frame; cleared after it.
	public static class Input
	{
		public static List<Touch> touches = new List<Touch>();
		public static List<KeyCode> keys = new List<KeyCode>();
		public static bool clicked;
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && clicked;
		}

		// The host's press at a screen point: a touch on a phone, a mouse click elsewhere.
		public static void Press(Vector3 screen, TouchPhase phase)
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				touches.Add(new Touch { phase = phase, position = screen });
			else
			{
				mousePosition = screen;
				clicked = true;
			}
		}
	}
}
