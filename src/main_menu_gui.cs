/*
 * Shows the stored endless best, read from the PlayerPrefs key the endless mode writes, in a
 * 1280x720 layout, but only while the player sits exactly at x = 0. Start applies the 4:3 camera
 * size.
 */
using UnityEngine;

public class main_menu_gui: MonoBehaviour {
	
	public GUIStyle  style;
	public GameObject player;
	
	private float NativeWidth	=	1280f;
	private float NativeHeight	=	 720f;

	// Use this for initialization
	void Start () {
	 	float _targetaspect = (float)Screen.width / Screen.height;
		if(_targetaspect > 1.32f && _targetaspect < 1.34f)
			Camera.main.orthographicSize = 13.3f;
	}
	
	void OnGUI(){
		if(player.transform.position.x != 0)
			return;
			
		float rX = Screen.width / NativeWidth;
		float rY = Screen.height / NativeHeight;
		
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3(rX,rY,1));
		
		GUI.Label(new Rect(1075, 50, 160, 40), "Endless HighScore: " + PlayerPrefs.GetInt("leaderboard_endless"), style);
	}
	
}
