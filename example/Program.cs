// The host's part for one session of the game, in place of the engine and its scene files: builds
// each scene's objects in code (blank sprites; only the objects that the scripts look up or are
// attached to), presses, runs frames and prints what the scripts compute. Argument: android or ios;
// without one it runs as this machine's desktop platform, where buttons are clicked with the mouse.
using System;
using UnityEngine;

static class Program
{
	const float Frame = 0.02f;
	static GameObject player, endlessButton, level1Button, level2Button, musicToggle, servicesButton, menuButton, hazard, finish;

	static void Main(string[] args)
	{
		if (args.Length > 0)
			Application.platform = args[0] == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
		Application.sceneLoaded = Build;

		Application.LoadLevel(0);
		Frames(1);
		Show("main menu");
		Console.WriteLine("level 2 locked: " + !level2Button.GetComponent<collider_pressed>().active);
		Press(musicToggle);
		Frames(1);
		Console.WriteLine("music_enabled " + PlayerPrefs.GetInt("music_enabled") + ", camera muted: " + Camera.main.GetComponent<AudioSource>().mute);
		Press(servicesButton, TouchPhase.Began);

		Press(endlessButton);
		Tap(new Vector3(100, 100, 0), TouchPhase.Ended);
		Frames(62 / Frame);
		Show("endless, after a minute");
		Input.keys.Add(KeyCode.Escape);
		Frames(2);
		Show("back key");
		Console.WriteLine("timeScale " + Time.timeScale);
		Input.keys.Add(KeyCode.Escape);
		Frames(2);
		Show("back key again");
		player.SendMessage("OnTriggerEnter2D", hazard.GetComponent<Collider2D>());
		Frames(1);
		Show("death");
		Console.WriteLine("endless best " + PlayerPrefs.GetInt("leaderboard_endless"));

		Press(menuButton);
		Frames(1);
		Show("main menu");
		Press(level1Button);
		Tap(new Vector3(100, 100, 0), TouchPhase.Ended);
		Frames(12.3f / Frame);
		player.SendMessage("OnTriggerEnter2D", finish.GetComponent<Collider2D>());
		Frames(1);
		Show("finish");
		Console.WriteLine("level 1 best " + highscoreManager.getHighScoreStringFromLevel(1));
		Press(menuButton);
		Frames(1);
		Console.WriteLine("level 2 locked: " + !level2Button.GetComponent<collider_pressed>().active);
	}

	static void Build()
	{
		Make("MainCamera", 0, 0, new Camera(), new AudioSource(), new manageAudioOnCamaeraScript()).transform.position = new Vector3(0, 0, -10);
		Make("AdManager", 0, 0, new AdMobBanner());
		if (Application.loadedLevel == 0)
		{
			player = Make("Player", 0, 0, new mainMenuGameCenter());
			player.AddComponent(new main_menu_gui { player = player });
			endlessButton = Button(-6, -2, new collider_pressed { startLevel = 1 });
			level1Button = Button(-3, -2, new collider_pressed { countFromFirstLevel = true });
			level2Button = Button(0, -2, new collider_pressed { countFromFirstLevel = true, startLevel = 2 }, new starSpriteHandlerScript { level = 2, starSprite = new Sprite() });
			Make("Untagged", 0, -2, new SpriteRenderer(), new unlockedScript { level = 2, scratchedOut = new Sprite() }).parent = level2Button;
			musicToggle = Button(6, 3, new controlAudioScript { audioEnabled = new Sprite(), audioDisabled = new Sprite() });
			servicesButton = Button(-6, 3, new gameservicesButtonPressed { btnFunction = gameservicesButtonPressed.buttonFunction.Connect_Disconnect, keepSprite = false, connected = new Sprite(), disconnected = new Sprite(), appleConnected = new Sprite(), appleDisconnected = new Sprite() });
			Make("Untagged", 0, 0, new android_BackButtonScript { quitApp = true });
			return;
		}
		// The endless mode (scene 1) and the levels: the player, the hazard, the finish, the pause,
		// the back key, and a button back to the menu.
		player = Make("Player", -6, 0, new Collider2D(), new PlayerControl());
		hazard = Make("Death", 4, -4, new Collider2D());
		finish = Make("Finish", 8, -4, new Collider2D());
		menuButton = Button(6, -3, new collider_pressed { startLevel = 0 });
		if (Application.loadedLevel == 1)
			Make("Untagged", 0, 0, new endlessGUI_Script());
		else
			player.GetComponent<PlayerControl>().timeScript = Make("Untagged", 0, 0, new timeScript_GUI()).GetComponent<timeScript_GUI>();
		Make("pause_Script", 0, 0, new Pause_GUI {
			backButton = Prefab(new collider_pressed { startLevel = 0 }),
			restartButton = Prefab(new collider_pressed { restartLevel = true }),
			pauseButton = Prefab(new collider_pressed { pauseGame = true }),
			whiteOverlay = Prefab(),
			pauseButtonSprite = new Sprite(),
			playButtonSprite = new Sprite() });
		Make("Untagged", 0, 0, new android_BackButtonScript { pauseGame = true });
	}

	static GameObject Make(string tag, float x, float y, params Component[] components)
	{
		GameObject o = new GameObject { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		foreach (Component c in components)
			o.AddComponent(c);
		return o;
	}

	static GameObject Button(float x, float y, params Component[] scripts)
	{
		GameObject o = Make("Untagged", x, y, new SpriteRenderer(), new Collider2D());
		foreach (Component c in scripts)
			o.AddComponent(c);
		return o;
	}

	// A prefab lives outside the scene until it is instantiated.
	static GameObject Prefab(params Component[] scripts)
	{
		GameObject o = Button(0, 0, scripts);
		Engine.scene.Remove(o);
		return o;
	}

	// A touch (on a phone) or a click on the button's place on the screen, and one frame.
	static void Press(GameObject button, TouchPhase phase = TouchPhase.Ended)
	{
		Tap(Camera.main.WorldToScreenPoint(button.transform.position), phase);
	}

	static void Tap(Vector3 screen, TouchPhase phase)
	{
		Input.Press(screen, phase);
		Frames(1);
	}

	static void Frames(float count)
	{
		for (int i = 0; i < (int)Math.Round(count); i++)
			Engine.Step(Frame);
	}

	static void Show(string title)
	{
		Console.WriteLine("-- " + title + ": " + string.Join(" | ", GUI.labels));
	}
}
