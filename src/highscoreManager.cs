using UnityEngine;

public class highscoreManager : MonoBehaviour 
{

	// for intern use
	public static void setHighScore(int score){

		//if endless then check if higher or 0 because endless high score is reversed from level
		if(Application.loadedLevel == 1){
			if(score > PlayerPrefs.GetInt( getLevelID() ) || PlayerPrefs.GetInt( getLevelID() ) == 0){
				PlayerPrefs.SetInt ( getLevelID(), score);
				// Each new record pushes the full save to the cloud right away.
				gameServicesManager.updateCloudState();
			}
		}else{
			if(score < PlayerPrefs.GetInt( getLevelID() ) || PlayerPrefs.GetInt( getLevelID() ) == 0){
				PlayerPrefs.SetInt ( getLevelID(), score);
				gameServicesManager.updateCloudState();
			}
		}
		
	}

	// if you know the level in some other way to not use the active scene
	public static void setHighScoreForLevel(int score, int level){

		//same check as above but for level ids
		if(level == 0){
			if(score > PlayerPrefs.GetInt( getLevelIDForLevel(level) ) || PlayerPrefs.GetInt( getLevelIDForLevel(level) ) == 0){
				PlayerPrefs.SetInt ( getLevelIDForLevel(level), score);
			}
		}else{
			if(score < PlayerPrefs.GetInt( getLevelIDForLevel(level) ) || PlayerPrefs.GetInt( getLevelIDForLevel(level) ) == 0){
				PlayerPrefs.SetInt ( getLevelIDForLevel(level), score);
			}
		}
		
	}

	// get score as string from the current active level
	public static string getHighScoreString(){

		// Stored in milliseconds, e.g. 12314 shows as "12.31".
		return (PlayerPrefs.GetInt( getLevelID() ) / 1000f).ToString("0.00");
	}

	// get score as string from a level index
	public static string getHighScoreStringFromLevel(int level){
		
		return (PlayerPrefs.GetInt( getLevelIDForLevel(level) ) / 1000f).ToString("0.00");
	}

	// get time in ms as int from active level
	public static int getHighScore(){
		
		return PlayerPrefs.GetInt( getLevelID() );
	}

	// get time in ms as int from a level index
	public static int getHighScoreFromLevel(int level){
		
		return PlayerPrefs.GetInt( getLevelIDForLevel(level) );
	}


	// if the active level it endless mode or normal level it will return the apropriate ID for the leaderboard to be read from
	public static string getLevelID(){
	
		string id = string.Empty;
	
		if(Application.loadedLevel == 1){
			id = "leaderboard_endless";
		}else{
			id = "leaderboard_level_"+(Application.loadedLevel-1);
		}

		return id;
	}

	// if you know the level your interested in if endless returns the aproprate score if not use what level the user is interested in
	public static string getLevelIDForLevel(int level){
		
		string id = string.Empty;
		
		if(level == 0){
			id = "leaderboard_endless";
		}else{
			id = "leaderboard_level_"+level;
		}
		
		return id;
	}
}
