/*
 * Menu tests. Each builds only the objects one script needs, lets a frame run, then presses a
 * button or changes PlayerPrefs. It then checks the loaded level, a stored setting, a sprite, an
 * active flag or the next frame's GUI labels. A press is a touch only where Application.platform
 * is set to Android; otherwise it is a mouse click.
 */
using UnityEngine;
using Xunit;

// Jobs 1, 4, 5, 10, 11, 12 and 13: the menu's buttons, audio, stars, locks and labels.
public class MenuTests : GameTest
{
	[Fact]
	public void LevelButtonTouchLoadsTheLevelCountedFromTheFirst()
	{
		Application.platform = RuntimePlatform.Android;
		GameObject button = Button(0, new collider_pressed { countFromFirstLevel = true, startLevel = 1 });
		Frames(1);
		Press(button);
		// Scene 2 is expected for startLevel 1, one past startLevel when counting from the first
		// level.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ButtonClicksMoveThePlayerAndStartTheNextLevel()
	{
		GameObject player = Make("Player", 0);
		GameObject move = Button(-3, new collider_pressed { onlyMovePlayer = true, movePlayerTo = new Vector2(5, 1) });
		GameObject next = Button(3, new collider_pressed { startNextLevel = true });
		// Set by hand rather than through LoadLevel, so the buttons stay in the scene. The
		// next-level press is then expected to load 4 + 1 = 5.
		Application.loadedLevel = 4;
		Frames(1);
		Press(move);
		Assert.Equal(5f, player.transform.position.x);
		Assert.Equal(1f, player.transform.position.y);
		Press(next);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void LockedButtonIgnoresPresses()
	{
		GameObject button = Button(0, new collider_pressed { startLevel = 3 });
		// Locked by hand. The test presses once by click and once by touch, and neither may change
		// the level from 0.
		button.GetComponent<collider_pressed>().active = false;
		Frames(1);
		Press(button);
		Application.platform = RuntimePlatform.Android;
		Press(button);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void FirstStartTouchOnATutorialButtonEndsInTheTutorial()
	{
		Application.platform = RuntimePlatform.Android;
		GameObject button = Button(0, new collider_pressed { checkForTutorial = true, startLevel = 3 });
		Frames(1);
		Press(button);
		// With PlayerPrefs emptied, TUTORIAL starts at 0. The tutorial is expected to be loaded by
		// name instead of scene 3, which sets loadedLevel to -1 in the stub, and the key is then
		// expected to be 1.
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL"));
	}

	[Fact]
	public void SoundButtonFlipsItsSettingAndSprite()
	{
		Application.platform = RuntimePlatform.Android;
		Sprite off = new Sprite();
		GameObject button = Button(0, new controlAudioScript { manageSoundEffects = true, audioEnabled = blank, audioDisabled = off });
		Press(button);
		// The first press turns the unset 0 into 1 and shows audioDisabled, so a stored 1 goes
		// with the disabled sprite. The second press returns both to their starting values.
		Assert.Equal(1, PlayerPrefs.GetInt("sound_enabled"));
		Assert.Same(off, button.GetComponent<SpriteRenderer>().sprite);
		Press(button);
		Assert.Equal(0, PlayerPrefs.GetInt("sound_enabled"));
		Assert.Same(blank, button.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void MusicSettingMutesTheCameraEachFrame()
	{
		// No Camera component is needed here, only the AudioSource that the script mutes. A
		// music_enabled of 1 is expected to mute it on the next frame.
		AudioSource audio = Make("MainCamera", 0, new AudioSource(), new manageAudioOnCamaeraScript()).GetComponent<AudioSource>();
		Frames(1);
		Assert.False(audio.mute);
		PlayerPrefs.SetInt("music_enabled", 1);
		Frames(1);
		Assert.True(audio.mute);
	}

	[Fact]
	public void StarShowsOnlyUnderTheLevelsThreshold()
	{
		GameObject first = Make("Untagged", 0, new SpriteRenderer(), new starSpriteHandlerScript { level = 1, starSprite = blank });
		GameObject second = Make("Untagged", 0, new SpriteRenderer(), new starSpriteHandlerScript { level = 2, starSprite = blank });
		Frames(1);
		Assert.Null(first.GetComponent<SpriteRenderer>().sprite);
		// Level 1's star is expected at 16000 but level 2's is not at 23000, so each level has its
		// own threshold. An unset best (0) shows no star.
		PlayerPrefs.SetInt("leaderboard_level_1", 16000);
		PlayerPrefs.SetInt("leaderboard_level_2", 23000);
		Frames(1);
		Assert.Same(blank, first.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(second.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void LevelStaysLockedUntilThePreviousHasABest()
	{
		GameObject button = Button(0, new collider_pressed { startLevel = 3 });
		GameObject cross = Make("Untagged", 0, new SpriteRenderer(), new unlockedScript { level = 2, scratchedOut = blank });
		// Parented to the button, whose collider_pressed.active the test expects the script to
		// switch. Level 2 opens once level 1 has any stored best.
		cross.parent = button;
		Frames(1);
		Assert.False(button.GetComponent<collider_pressed>().active);
		Assert.Same(blank, cross.GetComponent<SpriteRenderer>().sprite);
		PlayerPrefs.SetInt("leaderboard_level_1", 20000);
		Frames(1);
		Assert.True(button.GetComponent<collider_pressed>().active);
		Assert.Null(cross.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void MenuShowsTheEndlessBestWhileThePlayerIsAtTheStart()
	{
		Screen.width = 1024;
		Screen.height = 768;
		Make("MainCamera", 0, new Camera());
		GameObject player = Make("Player", 0);
		player.AddComponent(new main_menu_gui { player = player });
		PlayerPrefs.SetInt("leaderboard_endless", 42);
		Frames(1);
		Assert.Equal(new[] { "Endless HighScore: 42" }, GUI.labels);
		// At 1024x768 the menu script is expected to set the camera size to 13.3.
		Assert.Equal(13.3f, Camera.main.orthographicSize);
		// Moved off x = 0, so the endless best is expected to disappear from the labels.
		player.transform.position = new Vector3(3, 0, 0);
		Frames(1);
		Assert.Empty(GUI.labels);
	}

	[Fact]
	public void SocialScreenShowsTheBannerAndSwapsToTheCredits()
	{
		Make("MainCamera", 0, new Camera());
		AdMobBanner banner = Make("AdManager", 0, new AdMobBanner()).GetComponent<AdMobBanner>();
		SocialGuiScript social = Make("Untagged", 0, new SocialGuiScript()).GetComponent<SocialGuiScript>();
		Frames(1);
		Assert.True(banner.shown);
		// Index 0 is the first label drawn in the last frame. Each swapText call switches between
		// the thanks text and the credits.
		Assert.StartsWith("\n\nThanks a lot", GUI.labels[0]);
		social.swapText();
		Frames(1);
		Assert.StartsWith("\n\n- Credits -", GUI.labels[0]);
		social.swapText();
		Frames(1);
		Assert.StartsWith("\n\nThanks a lot", GUI.labels[0]);
	}
}
