using UnityEngine;
using System.Text;
using SimpleJSON;

/// <summary>
/// Static helpers that branch on Application.platform; on any platform other than Android or iPhone
/// every call does nothing and the status checks return false.
/// </summary>
public class gameServicesManager : MonoBehaviour 
{ 
	//Set the number of levels in the game
	public static int nrOfLevels = 15;
	//Set the save key for the cloud saves
	public static string iCloudSaveKey = "PencilDude";


	//---------   Leader board methods    ----------
	public static void submitScore(int score){
		
		if (!connectionChecker()) {
			return;		
		}		
		
		//Android submit score
		if (Application.platform == RuntimePlatform.Android) {  
			// Android gets the raw score; only the iOS branch below rescales it.
			GooglePlayManager.instance.submitScore (gameServicesManager.getLeaderboardName(), score);
		}
			
		//iOS submit score	
		if(Application.platform == RuntimePlatform.IPhonePlayer){

			//For survival mode the time is reported directly, for the level mode it will be reported as a float in ms (ex. 123145 = 12.31 sec) due to apple sending it as an int it will lose precision so it will be devided by 10
			if(!gameServicesManager.getLeaderboardName().Equals("leaderboard_endless")){
				// Integer division truncates, e.g. 123145 becomes 12314, so Game Center gets one
				// digit less than the stored value for every leaderboard except endless.
				score = score / 10;
			}

			GameCenterManager.reportScore(score, gameServicesManager.getLeaderboardName());
		}	
	}
	
	/// <summary>
	/// Returns false on any platform other than iPhone or Android, so guarded calls become no-ops
	/// there.
	/// </summary>
	private static bool connectionChecker(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			if(gameServicesManager.isConnected()){
				return true;
			}else{
				return false;
			}
		}else if(Application.platform == RuntimePlatform.Android){
			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
				return true;
			}else{
				return false;
			}
		}
		return false;
	}
	
	
	//---------   Achievements submition   ----------
	public static void incrementAchievement(string achievement, int points){
		
		// Without this guard an increment sent while disconnected would reach the Android plugin;
		// callers get no signal that it was dropped.
		if (!connectionChecker()) {
			return;		
		}
		
		if (Application.platform == RuntimePlatform.Android) {  
			GooglePlayManager.instance.incrementAchievement(achievement, points);
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			//ios does not need incemental achiementvs usins regular ones for this
		}
	}
	
	public static void unlockAchievement(string achievement){
		
		// No connection check here, unlike incrementAchievement, so the plugin receives the call
		// even when signed out.
		if (Application.platform == RuntimePlatform.Android) { 
			GooglePlayManager.instance.reportAchievement(achievement);
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			// 100 percent progress, so the achievement is unlocked in a single report.
			GameCenterManager.submitAchievement(100f,achievement);
		}
	}
	
	
	//---------   Score and Achievement UI   ----------
	//show android and ios leaderboards in regular ui
	public static void showLeaderboards(){
		
		if (!connectionChecker()) {
			// The text points players to the main menu, where mainMenuGameCenter starts the Game
			// Center sign-in.
			gameServicesManager.showMessage("Not connected, connect with friends from the main menu!");
			return;		
		}
		
		if (Application.platform == RuntimePlatform.Android) {  
			GooglePlayManager.instance.showLeaderBoardsUI();
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {  
			GameCenterManager.showLeaderBoards();
		}
	}
	public static void showLeaderboard(){
		
		if (!connectionChecker()) {
			gameServicesManager.showMessage("Not connected, connect with friends from the main menu!");
			return;		
		}
		
		if (Application.platform == RuntimePlatform.Android) {  
			// The board follows the currently loaded scene, so the same button opens a different
			// board in each level.
			GooglePlayManager.instance.showLeaderBoard(gameServicesManager.getLeaderboardName());
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {  
			GameCenterManager.showLeaderBoard(gameServicesManager.getLeaderboardName());
		}
	}
	
	public static void showAchievements(){
		
		if (!connectionChecker()) {
			gameServicesManager.showMessage("Not connected, connect with friends from the main menu!");
			return;		
		}
		
		//android achievement UI
		if (Application.platform == RuntimePlatform.Android) { 
			GooglePlayManager.instance.showAchievementsUI();
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){//ios achievment UI
			GameCenterManager.showAchievements();
		}
	}


	//---------   Authentification status   ----------
	public static bool isConnected(){
		if (Application.platform == RuntimePlatform.Android) {
			//android 
			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
				return true;
			}else{
				return false;
			}
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){//ios check
			return GameCenterManager.IsPlayerAuthed;
		}
		return false;
	}

	//---------	Social native sharing methods	  ---------
	public static void shareText(){
		//Default text share with custom texts
		if (Application.platform == RuntimePlatform.Android) { 
			//android
			AndroidSocialGate.StartShareIntent("Pencil Dude", "Test");
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			//ios
			IOSSocialManager.instance.ShareMedia("Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U");							
		}
	}
	
	//Default text and image share, the argument receives a Texture2D object to share
	public static void shareTextWithIcon(Texture2D icon){
		
		//Default text share with custom texts, send a texture to the method call to share it together with the text
		if (Application.platform == RuntimePlatform.Android) { 
			//android
			AndroidSocialGate.StartShareIntent("Pencil Dude", "Test",  icon);
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			//ios
			IOSSocialManager.instance.ShareMedia("Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U", icon);
		}
	}

	//Facebook text post
	public static void shareFacebook(){

		if (Application.platform == RuntimePlatform.Android) { 
			AndroidSocialGate.StartShareIntent("Pencil Dude", "Test", "face");
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			IOSSocialManager.instance.FacebookPost("Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U");								
		}
	}
	
	//Facebook text and image post
	public static void shareFacebookWithIcon(Texture2D icon){
		
		//Default text share with custom texts
		if (Application.platform == RuntimePlatform.Android) { 
			// Title and message are empty here, so only the image goes to the "face" target.
			AndroidSocialGate.StartShareIntent("", "", icon, "face");
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			IOSSocialManager.instance.FacebookPost("Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U", icon);							
		}
	}

	//Twitter text post
	public static void shareTwitter(){
		
		if (Application.platform == RuntimePlatform.Android) { 
			AndroidSocialGate.StartShareIntent("Pencil Dude", "Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U" , "twi");
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			IOSSocialManager.instance.TwitterPost("Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U");						
		}
	}
	
	//Twitter text and image post
	public static void shareTwitterWithIcon(Texture2D icon){
		
		if (Application.platform == RuntimePlatform.Android) { 
			AndroidSocialGate.StartShareIntent("Pencil Dude", "Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U",  icon , "twi");
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			IOSSocialManager.instance.TwitterPost("Pencil dude is the new awesome platformer for Android and iOS I've been playing. Check it out: http://youtu.be/kmceOc2uP5U", icon);							
		}
	}

	//-----------   Cloud save   -----------
	public static void updateCloudState(){
		//build string from save
		string save = buildJSONSaveString();

		//save it android
		if (Application.platform == RuntimePlatform.Android) { 
			// UTF-8 bytes of the same JSON that recoverSaveFromJSONString reads back, so the
			// encoding must stay in step with the decoder.
			UTF8Encoding encoding = new UTF8Encoding();
			byte[] byteArray = encoding.GetBytes(save);

			// Slot 0 is the only cloud slot used; loadCloudState and resetCloudState use the same
			// index.
			GoogleCloudManager.instance.updateState(0, byteArray);
		}

		//save it ios
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			iCloudManager.instance.setString(iCloudSaveKey, save);
		}
	}

	public static void loadCloudState(){
		//load it android
		if (Application.platform == RuntimePlatform.Android) { 
			GoogleCloudManager.instance.addEventListener("state_loaded", onCloudStateLoaded);
			GoogleCloudManager.instance.loadState(0);
		}

		//load it ios
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// Only a request; the data comes back later through iCloudManager and is passed to
			// recoverSaveFromJSONString by onCloudDataLoaded.
			iCloudManager.instance.addEventListener("data_loaded", onCloudDataLoaded);
			iCloudManager.instance.requestDataForKey(iCloudSaveKey);
		}
	}

	// Each handler removes itself, so every load hands its save on once.
	private static void onCloudStateLoaded(CEvent e){
		(e.dispatcher as GoogleCloudManager).removeEventListener("state_loaded", onCloudStateLoaded);
		UTF8Encoding encoding = new UTF8Encoding();
		recoverSaveFromJSONString(encoding.GetString((byte[])e.data));
	}

	private static void onCloudDataLoaded(CEvent e){
		(e.dispatcher as iCloudManager).removeEventListener("data_loaded", onCloudDataLoaded);
		recoverSaveFromJSONString((string)e.data);
	}

	public static void resetCloudState(){
		//reset android
		if (Application.platform == RuntimePlatform.Android) { 
			GoogleCloudManager.instance.deleteState(0);
		}
		
		//reset ios
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// Writes the marker "reset" rather than deleting the key; recoverSaveFromJSONString
			// skips any string containing it.
			iCloudManager.instance.setString(iCloudSaveKey, "reset");
		}
	}


	//---------	Rate us popup  ---------
	public static void rateApplication(){
		if (Application.platform == RuntimePlatform.Android) { 
			AndroidRateUsPopUp.Create("Rate Us", "Please rate us through google play!", "https://play.google.com/store/apps/details?id=com.meltavel.pencildude");
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			IOSRateUsPopUp.Create();
		}
	}

	//---------	Other necessary methods -----------

	//Returns the leaderboard string in UI depending on the current level the user is in
	private static string getLeaderboardName(){
		
		string id = string.Empty;
		
		//if main menu or endless mode the id is the same because endless can only be reached from main menu
		if(Application.loadedLevel == 1){
			id = "leaderboard_endless";
		}else{
			id = "leaderboard_level_"+(Application.loadedLevel-1);
		}
		
		return id;
	}

	//build JSON string from save
	private static string buildJSONSaveString(){

		//create save class
		JSONNode savestate = JSONNode.Parse ( "{\"version\" : \"1.0\"}");
		
		//save for all levels
		for (int i = 0; i < gameServicesManager.nrOfLevels+1; i++) {
			savestate[highscoreManager.getLevelIDForLevel(i)].AsInt = highscoreManager.getHighScoreFromLevel(i);
		}
		
		return savestate.ToString();
	}

	//takes a JSON string and fills the scores from it
	public static void recoverSaveFromJSONString(string jsonString){
		// Empty input, or the iOS "reset" marker, leaves local scores untouched. Any save
		// containing "reset" anywhere is ignored too.
		if (jsonString == null || jsonString.Equals(string.Empty) || jsonString.Contains("reset")) return;

		
		//create save class
		JSONNode savestate = JSONNode.Parse ( jsonString );
		
		//save for all levels
		for (int i = 0; i < gameServicesManager.nrOfLevels+1; i++) {
			// A missing key reads as 0 and is skipped, so a shorter save never wipes a recorded
			// time.
			if (savestate[highscoreManager.getLevelIDForLevel(i)].AsInt != 0)
				highscoreManager.setHighScoreForLevel ( savestate[highscoreManager.getLevelIDForLevel(i)].AsInt , i );
		}
	}

	//Create a byte array from the save state and return it
	public static byte[] getSaveByteArray(){
		string save = buildJSONSaveString();

		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(save);

		return byteArray;
	}
	
	//Cross platform alert message
	public static void showMessage(string msg){
		if(Application.platform == RuntimePlatform.Android){
			AndroidNotificationManager.ShowToastNotification(msg);
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			IOSNativePopUpManager.showMessage("Message", msg);
		}
	} 
	
}
