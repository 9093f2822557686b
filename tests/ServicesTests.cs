/*
 * Tests drive the game-services code by setting Application.platform and connection state, calling
 * a menu script or a static gameServicesManager method, then checking the lines gathered in
 * Printed and the values in PlayerPrefs. Auth flags, connection state and the achievement list are
 * static and outlive a single call, so tests reset them where a clean start matters. The platform
 * must be set before each call, because it picks which branch the call takes.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 14 to 19: sign-in, the game-services buttons, boards, sharing, cloud save, rate-us, messages.
public class ServicesTests : GameTest
{
	[Fact]
	public void GameCenterSignInRegistersOnceAndStoresTheResult()
	{
		// IsInited is private and static, so reflection clears it and the sign-in below registers
		// again whatever earlier tests did.
		FieldInfo inited = typeof(mainMenuGameCenter).GetField("IsInited", BindingFlags.NonPublic | BindingFlags.Static);
		inited.SetValue(null, false);
		GameCenterManager.achievements.Clear();
		// Two components start on one object, yet the count stays at 8, so the second one does not
		// register the achievements again.
		Make("Player", 0, new mainMenuGameCenter(), new mainMenuGameCenter());
		Assert.Equal(8, GameCenterManager.achievements.Count);
		Assert.True(GameCenterManager.IsPlayerAuthed);
		Assert.Equal("true", PlayerPrefs.GetString("gameCenterEnabled"));
		// A failure event sent later flips the stored flag back, so the pref follows each auth
		// result, not just the first.
		GameCenterManager.dispatcher.dispatch("game_center_player_authentification_failed");
		Assert.Equal("false", PlayerPrefs.GetString("gameCenterEnabled"));
		// Both flags are cleared so the final check cannot pass on auth left over from the first
		// sign-in.
		inited.SetValue(null, false);
		GameCenterManager.IsPlayerAuthed = false;
		Make("Player", 0, new mainMenuGameCenter());
		Assert.False(GameCenterManager.IsPlayerAuthed);
	}

	private GameObject ServicesButton(gameservicesButtonPressed.buttonFunction function)
	{
		// Android is set before the button exists. keepSprite false lets the sprite follow the
		// connection state, which the tests assert.
		Application.platform = RuntimePlatform.Android;
		return Button(0, new gameservicesButtonPressed { btnFunction = function, keepSprite = false, connected = new Sprite(), disconnected = new Sprite() });
	}

	[Fact]
	public void ServicesButtonActsWhenATouchBeginsAndShowsTheConnection()
	{
		GameObject button = ServicesButton(gameservicesButtonPressed.buttonFunction.ShowAchievements);
		gameservicesButtonPressed script = button.GetComponent<gameservicesButtonPressed>();
		// The same Began press gives a toast and the disconnected sprite while signed out. Once
		// the state is connected, it opens the achievements UI and shows the connected sprite.
		Press(button, TouchPhase.Began);
		Assert.Contains("[Android] toast Not connected", Printed);
		Assert.Same(script.disconnected, button.GetComponent<SpriteRenderer>().sprite);
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		Press(button, TouchPhase.Began);
		Assert.Contains("[GooglePlay] showAchievementsUI", Printed);
		Assert.Same(script.connected, button.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void CloudSaveWhileSignedOutConnectsInsteadOfSaving()
	{
		GameObject button = ServicesButton(gameservicesButtonPressed.buttonFunction.UpdateState);
		// The first press only connects and no save is printed. The connection persists, so the
		// second press saves to slot 0 and shows the saving toast.
		Press(button, TouchPhase.Began);
		Assert.Contains("[GooglePlay] connected", Printed);
		Assert.DoesNotContain("updateState", Printed);
		Press(button, TouchPhase.Began);
		Assert.Contains("[GoogleCloud] updateState slot 0", Printed);
		Assert.Contains("[Android] toast Saving to Cloud...", Printed);
	}

	[Fact]
	public void CloudResetHappensOnlyAfterYesInTheDialog()
	{
		GameObject button = ServicesButton(gameservicesButtonPressed.buttonFunction.ResetState);
		Press(button, TouchPhase.Began);
		// Nothing happens on the press itself. The reset waits for the dialog's complete event,
		// where NO cancels and YES deletes slot 0.
		AndroidDialog.current.dispatch("complete", (int)AndroidDialogResult.NO);
		Assert.Contains("Reset cancelled", Printed);
		Assert.DoesNotContain("deleteState", Printed);
		Press(button, TouchPhase.Began);
		AndroidDialog.current.dispatch("complete", (int)AndroidDialogResult.YES);
		Assert.Contains("[GoogleCloud] deleteState slot 0", Printed);
	}

	[Fact]
	public void ScoresGoToTheScenesBoardAndIOSLevelScoresAreDividedByTen()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		GameCenterManager.IsPlayerAuthed = true;
		Application.loadedLevel = 3;
		// On iOS, loadedLevel 3 maps to leaderboard_level_2 and 123145 / 10 reports 12314, as
		// integer division drops the 5. loadedLevel 1 sends 61 unchanged to leaderboard_endless,
		// and Android later sends 123145 undivided.
		gameServicesManager.submitScore(123145);
		gameServicesManager.showLeaderboard();
		Application.loadedLevel = 1;
		gameServicesManager.submitScore(61);
		Assert.Contains("[GameCenter] reportScore leaderboard_level_2 12314", Printed);
		Assert.Contains("[GameCenter] showLeaderBoard leaderboard_level_2", Printed);
		Assert.Contains("[GameCenter] reportScore leaderboard_endless 61", Printed);
		Application.platform = RuntimePlatform.Android;
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		gameServicesManager.submitScore(123145);
		gameServicesManager.incrementAchievement("achievement_collected_5_stars", 1);
		Assert.Contains("[GooglePlay] submitScore leaderboard_endless 123145", Printed);
		Assert.Contains("[GooglePlay] incrementAchievement achievement_collected_5_stars 1", Printed);
	}

	[Fact]
	public void SignedOutSendsNothingAndSaysNotConnected()
	{
		Application.platform = RuntimePlatform.Android;
		gameServicesManager.submitScore(5000);
		gameServicesManager.incrementAchievement("achievement_collected_5_stars", 1);
		// While signed out, submit and increment print nothing at all. Only the two show calls
		// toast, once each.
		Assert.Equal("", Printed);
		gameServicesManager.showLeaderboards();
		gameServicesManager.showLeaderboard();
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Printed, "toast Not connected, connect with friends from the main menu!").Count);
	}

	[Fact]
	public void SharingSendsTextAndImagesPerPlatform()
	{
		Application.platform = RuntimePlatform.Android;
		gameServicesManager.shareText();
		gameServicesManager.shareTwitterWithIcon(new Texture2D());
		Assert.Contains("\"Test\" to any app", Printed);
		Assert.Contains("\" with image to twi", Printed);
		Application.platform = RuntimePlatform.IPhonePlayer;
		gameServicesManager.shareFacebookWithIcon(new Texture2D());
		Assert.Contains("[IOSSocial] Facebook", Printed);
		// The iOS Facebook share is the last call, so its image line ends the output.
		Assert.EndsWith("\" with image\n", Printed);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void CloudLoadRestoresTheSavedBests(RuntimePlatform platform)
	{
		// The same round trip runs on both platforms. Level 0 reads the leaderboard_endless key.
		Application.platform = platform;
		PlayerPrefs.SetInt("leaderboard_endless", 62);
		PlayerPrefs.SetInt("leaderboard_level_15", 70000);
		gameServicesManager.updateCloudState();
		// Wiping the local prefs means the bests checked below can only come from the cloud load.
		PlayerPrefs.DeleteAll();
		gameServicesManager.loadCloudState();
		Assert.Equal(62, highscoreManager.getHighScoreFromLevel(0));
		Assert.Equal(70000, highscoreManager.getHighScoreFromLevel(15));
		// After a cloud reset, the load brings back 0 for level 15.
		gameServicesManager.resetCloudState();
		PlayerPrefs.DeleteAll();
		gameServicesManager.loadCloudState();
		Assert.Equal(0, highscoreManager.getHighScoreFromLevel(15));
	}

	[Fact]
	public void SaveMissingALevelOrHoldingResetKeepsTheLocalBests()
	{
		PlayerPrefs.SetInt("leaderboard_level_1", 20000);
		PlayerPrefs.SetInt("leaderboard_level_2", 30000);
		// A save holding the reset note and an empty string both leave level 1 at 20000. A plain
		// save then overwrites level 1 and leaves level 2 alone.
		gameServicesManager.recoverSaveFromJSONString("{\"leaderboard_level_1\": 15000, \"note\": \"reset\"}");
		gameServicesManager.recoverSaveFromJSONString("");
		Assert.Equal(20000, highscoreManager.getHighScoreFromLevel(1));
		gameServicesManager.recoverSaveFromJSONString("{\"leaderboard_level_1\": 15000}");
		Assert.Equal(15000, highscoreManager.getHighScoreFromLevel(1));
		Assert.Equal(30000, highscoreManager.getHighScoreFromLevel(2));
	}

	[Fact]
	public void RateUsAndMessagesPerPlatform()
	{
		Application.platform = RuntimePlatform.Android;
		gameServicesManager.rateApplication();
		gameServicesManager.showMessage("hi");
		Application.platform = RuntimePlatform.IPhonePlayer;
		gameServicesManager.rateApplication();
		gameServicesManager.showMessage("hi");
		// All checks come after both platforms run, so they hold whatever order the lines were
		// printed in.
		Assert.Contains("[Android] rate popup Rate Us", Printed);
		Assert.Contains("[Android] toast hi", Printed);
		Assert.Contains("[iOS] rate popup", Printed);
		Assert.Contains("[iOS] popup Message: hi", Printed);
	}
}
