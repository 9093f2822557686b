/*
 * Counts survival time in endless mode once the player has moved, unlocks time achievements and,
 * on death, stores and submits a new best score once. Update drives all of it; OnGUI only displays
 * the count.
 */
using UnityEngine;

public class endlessGUI_Script : MonoBehaviour {
	
	public GUIStyle style;
	public int seconds;
	public float currentScore;
	private bool moved;
	
	private float startTime;
	private float ellapsedTime;
	private float hours;
	private float minutes;
	private float miliseconds;
	
	private PlayerControl playerScript;
	
	private bool doOnceSubmit = true;
	private bool doOnceMinute = true;
	private bool doOnceTenMinutes = true;
	private bool doOnceHour = true;
	
	private float NativeWidth	=	1280f;
	private float NativeHeight	=	800f;
	
	// Use this for initialization
	void Start () {
		playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		// timeScale is global, so it is reset in case an earlier scene left the game frozen.
		Time.timeScale = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(moved && !playerScript.death){
			
			// miliseconds gains deltaTime*100 per frame, so it reaches 99 after about a second;
			// each rollover adds 1 to seconds and 0.5 to currentScore, so currentScore*2 counts
			// rollovers.
			if(miliseconds >= 99){
				seconds++;
				currentScore += 0.5f;
				miliseconds = 0;
			}
			miliseconds += Time.deltaTime * 100;
			// After 61 rollovers currentScore is 30.5, doubled 61, which passes 60; the flag stops
			// repeat unlocks.
			if((int)(currentScore*2) > 60 && doOnceMinute){
				gameServicesManager.unlockAchievement("achievement_survived_1_minute");
				doOnceMinute = false;
			}
			if((int)(currentScore*2) > 600 && doOnceTenMinutes){
				gameServicesManager.unlockAchievement("achievement_survived_10_minutes");
				doOnceTenMinutes = false;
			}
			if((int)(currentScore*2) > 3600 && doOnceHour){
				gameServicesManager.unlockAchievement("achievement_survived_1_hour");
				doOnceHour = false;
			}
		} else if(playerScript.death && doOnceSubmit){
			if(PlayerPrefs.GetInt("leaderboard_endless") < (int)(currentScore*2)){
				// setHighScore first: once the best is stored it sees no new record and pushes no
				// cloud save.
				highscoreManager.setHighScore((int)(currentScore*2));
				PlayerPrefs.SetInt("leaderboard_endless", (int)(currentScore*2));
				gameServicesManager.submitScore((int)(currentScore*2));
			}
			doOnceSubmit = false;
		} else {
			// The player's moved flag is copied only here, so counting begins on the frame after
			// the first move.
			moved = playerScript.moved;
		}
	}
	
	void OnGUI(){
		float rX = Screen.width / NativeWidth;
		float rY = Screen.height / NativeHeight;
		
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3(rX,rY,1));
		
		GUI.Label(new Rect(40, 30, 160, 40), "Score: " + seconds, style);
	}
	
	string formatTimeString(){
		string retVal = string.Empty;
		if(hours <10)
			retVal += "0" + hours + ":";
		else 
			retVal += hours + ":";
		if(minutes < 10)
			retVal += "0" + minutes + ":";
		else 
			retVal += minutes + ":";
		if(seconds <10)
			retVal += "0" + seconds;
		else
			retVal += seconds + "";
		return retVal;
	}
}
