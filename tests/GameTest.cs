/*
 * Base class for the test classes below. xUnit builds a new instance for each test, so the
 * constructor resets every static that the stubs and scripts share, and redirects the console into
 * a buffer that Dispose gives back. The helpers place tagged objects on the x axis, press a button
 * through the camera's world-to-screen mapping, and step the engine a given number of frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each from a clean engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Kept so that Dispose can restore the real console. Without it, later output would keep going
	/// into this test's buffer.
	/// </summary>
	private TextWriter console = Console.Out;
	private StringWriter output = new StringWriter();
	protected Sprite blank = new Sprite();

	protected GameTest()
	{
		Engine.scene.Clear();
		PlayerPrefs.DeleteAll();
		// Reset because a test that pauses leaves timeScale at 0 for the next one.
		Time.timeScale = 1;
		Time.timeSinceLevelLoad = 0;
		Screen.width = 1280;
		Screen.height = 720;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.loadedLevel = 0;
		// With no builder set, a LoadLevel inside a test only clears the scene and sets the level;
		// it does not rebuild a scene.
		Application.sceneLoaded = null;
		Input.touches.Clear();
		Input.keys.Clear();
		Input.clicked = false;
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		GameCenterManager.IsPlayerAuthed = false;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	// What the stand-ins and the engine printed so far.
	protected string Printed { get { return output.ToString(); } }

	/// <summary>
	/// Unlike Program.Make, y is always 0, so objects differ by x alone.
	/// </summary>
	protected GameObject Make(string tag, float x, params Component[] components)
	{
		GameObject o = new GameObject { tag = tag };
		o.transform.position = new Vector3(x, 0, 0);
		foreach (Component c in components)
			o.AddComponent(c);
		return o;
	}

	// A button, under a camera at the origin.
	protected GameObject Button(float x, Component script)
	{
		// Only one camera is made, however many buttons there are, because presses are mapped
		// through Camera.main.
		if (Camera.main == null)
			Make("MainCamera", 0, new Camera());
		return Make("Untagged", x, new SpriteRenderer(), new Collider2D(), script);
	}

	protected void Press(GameObject button, TouchPhase phase = TouchPhase.Ended)
	{
		// On the default 1280x720 screen with orthographicSize 5 there are 72 pixels per unit, so
		// a button at x = 3 is pressed at (856, 360).
		Input.Press(Camera.main.WorldToScreenPoint(button.transform.position), phase);
		Frames(1);
	}

	/// <summary>
	/// At the default step of 0.25 s, four frames make one second, so Frames(10) is 2.5 s.
	/// </summary>
	protected void Frames(int count, float seconds = 0.25f)
	{
		for (int i = 0; i < count; i++)
			Engine.Step(seconds);
	}

	// Camera, ad manager, player and the pause object with its button prefabs.
	protected Pause_GUI PauseScene()
	{
		Make("MainCamera", 0, new Camera());
		Make("AdManager", 0, new AdMobBanner());
		Make("Player", 0, new PlayerControl());
		GameObject pauseButton = Make("pauseButton", 0, new SpriteRenderer(), new Collider2D(), new collider_pressed { pauseGame = true });
		GameObject prefab = Make("prefab", 0, new SpriteRenderer());
		// Both are taken out of the scene, so they exist only as references held by Pause_GUI. The
		// one prefab object serves as the back button, the restart button and the overlay.
		Engine.scene.Remove(pauseButton);
		Engine.scene.Remove(prefab);
		Pause_GUI pause = Make("pause_Script", 0, new Pause_GUI { pauseButton = pauseButton, backButton = prefab, restartButton = prefab, whiteOverlay = prefab, pauseButtonSprite = new Sprite(), playButtonSprite = new Sprite() }).GetComponent<Pause_GUI>();
		// The first frame runs before any test presses.
		Frames(1);
		return pause;
	}

	protected PlayerControl Player()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}
}
