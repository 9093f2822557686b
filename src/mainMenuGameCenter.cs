/*
 * Registers the achievement IDs with GameCenterManager, subscribes to its events and starts it,
 * once per app run, from whichever instance wakes first. The sign-in result is stored in
 * PlayerPrefs under gameCenterEnabled. Awake reads that value on later launches, so after a failed
 * sign-in init is skipped.
 */
using UnityEngine;

public class mainMenuGameCenter : MonoBehaviour {
	
	private string leaderBoardId = "endless_leaderboard";
	
	private string ACHIEVEMENT_SURVIVED_1_MINUTE = "achievement_survived_1_minute";
	private string ACHIEVEMENT_SURVIVED_10_MINUTES = "achievement_survived_10_minutes";
	private string ACHIEVEMENT_SURVIVED_1_HOUR = "achievement_survived_1_hour";

	private string ACHIEVEMENT_COMPLETED_ALL_LEVELS = "achievement_completed_all_levels";

	private string ACHIEVEMENT_HOT_HOT_HOT = "achievement_hot_hot_hot";
	
	private string ACHIEVEMENT_COLLECTED_5_STARS = "achievement_collected_5_stars";
	private string ACHIEVEMENT_COLLECTED_10_STARS = "achievement_collected_10_stars";
	private string ACHIEVEMENT_COLLECTED_15_STARS = "achievement_collected_15_stars";
	
	
	/// <summary>
	/// Static, so it is shared by every instance and outlives scene reloads; later Awake calls skip
	/// registration and subscription, and no listener is added twice.
	/// </summary>
	private static bool IsInited = false;
    
    void Awake() {
		//Only need to subscribe once
		if(!IsInited) {
			//Register Achievements
			GameCenterManager.registerAchievement(ACHIEVEMENT_SURVIVED_1_MINUTE);
			GameCenterManager.registerAchievement(ACHIEVEMENT_SURVIVED_10_MINUTES);
			GameCenterManager.registerAchievement(ACHIEVEMENT_SURVIVED_1_HOUR);

			GameCenterManager.registerAchievement(ACHIEVEMENT_COMPLETED_ALL_LEVELS);

			GameCenterManager.registerAchievement(ACHIEVEMENT_HOT_HOT_HOT);
			
			GameCenterManager.registerAchievement(ACHIEVEMENT_COLLECTED_5_STARS);
			GameCenterManager.registerAchievement(ACHIEVEMENT_COLLECTED_10_STARS);
			GameCenterManager.registerAchievement(ACHIEVEMENT_COLLECTED_15_STARS);
			
			
			//Subscribing for events
			GameCenterManager.dispatcher.addEventListener("game_center_achievements_loaded", OnAchievementsLoaded);
			GameCenterManager.dispatcher.addEventListener("game_center_achievement_progress", OnAchievementProgress);			
			GameCenterManager.dispatcher.addEventListener("game_center_achievements_reset", OnAchievementsReset);			
			GameCenterManager.dispatcher.addEventListener("game_center_leader_board_score_loaded", OnLeaderBoarScoreLoaded);
			GameCenterManager.dispatcher.addEventListener("game_center_player_authenticated", OnAuth);
			GameCenterManager.dispatcher.addEventListener("game_center_player_authentification_failed", OnAuthFailed);
			
			// PlayerPrefs.GetString returns an empty string for a missing key, so init runs on a
			// first launch and after a successful sign-in, and is skipped when the stored value is
			// "false".
			if(!PlayerPrefs.GetString("gameCenterEnabled").Equals("false")){
				//iOS4.0 Multitasking make sure that you call game center init only once, unity scrip call Awake function many times
				GameCenterManager.init();		
			}
			// Set outside the init branch, so a skipped init is not retried by later Awake calls
			// in this run.
			IsInited = true;
		}
    }
	
	
	private void OnAchievementsLoaded() {
	}

	private void OnAchievementsReset() {
	}

	private void OnAchievementProgress(CEvent e) {
	}
	
	private void OnLeaderBoarScoreLoaded(CEvent e) {
	}

	/// <summary>
	/// The flag written here and in OnAuthFailed is the value Awake checks on the next launch.
	/// </summary>
	private void OnAuth() {
		PlayerPrefs.SetString("gameCenterEnabled", "true");
	}
	
	private void OnAuthFailed(){
		PlayerPrefs.SetString("gameCenterEnabled", "false");
	}

}
