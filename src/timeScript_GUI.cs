/*
 * Shows elapsed level time as a label scaled from a 1280x720 layout, and stops updating it once
 * the player has finished or died.
 */
using UnityEngine;

public class timeScript_GUI : MonoBehaviour {

	[HideInInspector] public string timeSinceLevelLoad = "0.00";
	public GUIStyle style;
	public int timeSinceLevelLoadInt;  

	private PlayerControl playerScript;

	private float NativeWidth = 1280;
	private float NativeHeight = 720;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}
	
	void FixedUpdate () {
		if (!(playerScript.finished || playerScript.death))
		{
			// update time
			timeSinceLevelLoad = (Time.timeSinceLevelLoad).ToString ("0.00");
			// Milliseconds as an int: 12.345 seconds gives 12345.
			timeSinceLevelLoadInt = (int)(Time.timeSinceLevelLoad*1000);
		}
	}

	void OnGUI()
	{
		float rx = Screen.width / NativeWidth;
		float ry = Screen.height / NativeHeight;
		
		// On 1920x1080, rx and ry are both 1.5, so the label draws at 60,45.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		GUI.Label(new Rect(40,30,160,40), "Time: " + timeSinceLevelLoad, style);
	}
}
