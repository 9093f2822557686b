/*
 * Gameplay tests for pause, the back key, the endless score, the level timer and the bests. The
 * player's flags moved, death and finished are often set directly to stand for playing, dying or
 * finishing. Time advances in GameTest.Frames steps, a quarter second unless given. Results are
 * read from PlayerPrefs, GUI labels, Time.timeScale, the scene's object count and the stubs'
 * printed lines.
 */
using UnityEngine;
using Xunit;

// Jobs 2, 3, 6, 7, 8 and 9: pause, back key, endless score, level timer, the player's run and bests.
public class RunTests : GameTest
{
	[Fact]
	public void PauseButtonFreezesTheGameAndSpawnsItsButtonsOnce()
	{
		Pause_GUI pause = PauseScene();
		GameObject button = GameObject.FindGameObjectWithTag("pauseButton");
		Assert.Same(pause.pauseButtonSprite, button.GetComponent<SpriteRenderer>().sprite);
		Press(button);
		// PauseScene leaves 5 objects: camera, ad manager, player, pause object and pause button.
		// The pause is expected to add three, giving 8, and still 8 after three frames, so they
		// are not spawned again each frame.
		Frames(3);
		Assert.True(pause.paused);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(8, Engine.scene.Count);
		Assert.True(GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdMobBanner>().shown);
		Assert.Same(pause.playButtonSprite, button.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new[] { "Paused" }, GUI.labels);
		Press(button);
		Frames(1);
		Assert.Equal(1, Time.timeScale);
		// Resuming is expected to remove those three, leaving 5.
		Assert.Equal(5, Engine.scene.Count);
		Assert.False(GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdMobBanner>().shown);
		Assert.Same(pause.pauseButtonSprite, button.GetComponent<SpriteRenderer>().sprite);
		Assert.Empty(GUI.labels);
	}

	[Fact]
	public void FocusPausesOnlyAfterTheFirstSecondWhileAliveAndDeathTakesThePauseButton()
	{
		Pause_GUI pause = PauseScene();
		pause.gameObject.SendMessage("OnApplicationFocus", true);
		// Only one 0.25 s frame has run, which is inside the first second, so focus must not
		// pause.
		Assert.False(pause.paused);
		Frames(4);
		// After 1.25 s in all, focus still must not pause while death is set.
		Player().death = true;
		pause.gameObject.SendMessage("OnApplicationFocus", true);
		Assert.False(pause.paused);
		Frames(1);
		// The frame after death is expected to remove the pause button from the scene.
		Assert.Null(GameObject.FindGameObjectWithTag("pauseButton"));
		Player().death = false;
		pause.gameObject.SendMessage("OnApplicationFocus", true);
		Assert.True(pause.paused);
	}

	[Fact]
	public void BackKeyQuitsOrGoesToItsScene()
	{
		Make("Untagged", 0, new android_BackButtonScript { quitApp = true });
		Input.keys.Add(KeyCode.Escape);
		Frames(2);
		Assert.Contains("[engine] Quit", Printed);
		Engine.scene.Clear();
		Make("Untagged", 0, new android_BackButtonScript { goToSceneNr = 4 });
		// Left at 0, as after a pause. Going to a scene is expected to restore 1.
		Time.timeScale = 0;
		Input.keys.Add(KeyCode.Escape);
		Frames(1);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BackKeyTogglesThePauseOnlyWhileThePlayerIsAlive()
	{
		Pause_GUI pause = PauseScene();
		Make("Untagged", 0, new android_BackButtonScript { pauseGame = true });
		// One frame first, so the back-key script has started before the first Escape.
		Frames(1);
		Input.keys.Add(KeyCode.Escape);
		Frames(1);
		Assert.True(pause.paused);
		Input.keys.Add(KeyCode.Escape);
		Frames(1);
		Assert.False(pause.paused);
		// Finished is treated like death: Escape is expected to leave the game running.
		Player().finished = true;
		Input.keys.Add(KeyCode.Escape);
		Frames(1);
		Assert.False(pause.paused);
	}

	/// <summary>
	/// Endless mode (scene 1) on Android with Google Play connected. After 40 frames (10 s) with no
	/// click, the score must still read 0, so the count waits for the player's first move.
	/// </summary>
	private PlayerControl EndlessRun(int best)
	{
		Application.platform = RuntimePlatform.Android;
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		Application.loadedLevel = 1;
		PlayerPrefs.SetInt("leaderboard_endless", best);
		Make("Player", 0, new PlayerControl());
		Make("Untagged", 0, new endlessGUI_Script());
		Frames(40);
		Assert.Equal(new[] { "Score: 0" }, GUI.labels);
		// Read by PlayerControl.Update, which sets moved. Input is cleared after the frame, so
		// this is a single click.
		Input.clicked = true;
		Frames(1);
		Assert.True(Player().moved);
		return Player();
	}

	[Fact]
	public void EndlessScoreCountsSecondsUnlocksTheMinuteOnceAndRecordsANewBest()
	{
		PlayerControl player = EndlessRun(0);
		// 3100 steps of 0.02 s make 62 s. The label is expected to read 61, and the minute
		// achievement must be reported exactly once across all those frames.
		Frames(3100, 0.02f);
		Assert.Equal(new[] { "Score: 61" }, GUI.labels);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, "reportAchievement achievement_survived_1_minute"));
		player.death = true;
		// 61 beats the stored 0, so after death it is expected to be saved, submitted to the
		// leaderboard and written to cloud slot 0.
		Frames(2);
		Assert.Equal(61, PlayerPrefs.GetInt("leaderboard_endless"));
		Assert.Contains("[GooglePlay] submitScore leaderboard_endless 61", Printed);
		Assert.Contains("[GoogleCloud] updateState slot 0", Printed);
	}

	[Fact]
	public void LowerEndlessRunKeepsTheBest()
	{
		PlayerControl player = EndlessRun(100);
		// 10 quarter-second frames stay far below the best of 100, so nothing may be submitted.
		Frames(10);
		player.death = true;
		Frames(2);
		Assert.Equal(100, PlayerPrefs.GetInt("leaderboard_endless"));
		Assert.DoesNotContain("submitScore", Printed);
	}

	[Fact]
	public void LevelTimerShowsSecondsAndStopsAtTheFinish()
	{
		// Nothing sets this player's timeScript, so the test can set finished without a high score
		// being written.
		Make("Player", 0, new PlayerControl());
		timeScript_GUI timer = Make("Untagged", 0, new timeScript_GUI()).GetComponent<timeScript_GUI>();
		Frames(10);
		Assert.Equal(new[] { "Time: 2.50" }, GUI.labels);
		// 10 frames of 0.25 s give 2.5 s, shown with two decimals and stored as 2500 milliseconds.
		Assert.Equal(2500, timer.timeSinceLevelLoadInt);
		Player().finished = true;
		// Four more frames after finished leave both values unchanged, so the timer has stopped.
		Frames(4);
		Assert.Equal(new[] { "Time: 2.50" }, GUI.labels);
		Assert.Equal(2500, timer.timeSinceLevelLoadInt);
	}

	[Fact]
	public void FinishRecordsAndSubmitsTheLevelTimeAndEndsTheRun()
	{
		Application.platform = RuntimePlatform.Android;
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		Application.loadedLevel = 2;
		PlayerPrefs.SetInt("leaderboard_level_1", 3000);
		PlayerControl player = Make("Player", 0, new PlayerControl()).GetComponent<PlayerControl>();
		player.timeScript = Make("Untagged", 0, new timeScript_GUI()).GetComponent<timeScript_GUI>();
		Frames(1);
		Assert.False(player.moved);
		Input.clicked = true;
		// 1 + 8 frames of 0.25 s make 2.25 s, counted from load and not from the click. That gives
		// 2250, which beats the stored 3000 because levels keep the lower time.
		Frames(8);
		Assert.True(player.moved);
		player.gameObject.SendMessage("OnTriggerEnter2D", Make("Finish", 0, new Collider2D()).GetComponent<Collider2D>());
		// Ignored: OnTriggerEnter2D returns at once once finished is set.
		player.gameObject.SendMessage("OnTriggerEnter2D", Make("Death", 0, new Collider2D()).GetComponent<Collider2D>());
		Assert.True(player.finished);
		Assert.False(player.death);
		Assert.Equal(2250, highscoreManager.getHighScoreFromLevel(1));
		Assert.Contains("[GooglePlay] submitScore leaderboard_level_1 2250", Printed);
	}

	[Fact]
	public void LevelsKeepTheLowerTimeAndEndlessTheHigherScore()
	{
		Application.platform = RuntimePlatform.Android;
		Application.loadedLevel = 2;
		// With loadedLevel 2 this works on level 1's best. 5000 is stored and sent to cloud slot
		// 0, 6000 is slower and dropped, and 4000 replaces it.
		highscoreManager.setHighScore(5000);
		Assert.Contains("[GoogleCloud] updateState slot 0", Printed);
		highscoreManager.setHighScore(6000);
		Assert.Equal("5.00", highscoreManager.getHighScoreString());
		highscoreManager.setHighScore(4000);
		Assert.Equal(4000, highscoreManager.getHighScore());
		// Scene 1 is endless, read back as level 0, where the highest of 10, 5 and 20 is kept.
		Application.loadedLevel = 1;
		highscoreManager.setHighScore(10);
		highscoreManager.setHighScore(5);
		Assert.Equal(10, highscoreManager.getHighScoreFromLevel(0));
		highscoreManager.setHighScore(20);
		Assert.Equal(20, highscoreManager.getHighScoreFromLevel(0));
	}
}
