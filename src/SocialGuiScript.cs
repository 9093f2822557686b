/*
 * Shows a full-screen text panel, scaled from a 1280x800 layout, that swapText flips between a
 * social message and a credits list; Start shows the ad banner and picks the first text.
 */
using UnityEngine;

public class SocialGuiScript : MonoBehaviour {

	public GUIStyle style;
	private float NativeWidth	=	1280f;
	private float NativeHeight	=	800f;
	private string guiString = string.Empty;
	private string socialString = "\n\nThanks a lot for playing Pencil Dude.\n" +
								  "I sincerely hope you enjoyed it thus far!\n" +
								  "But it seems like you are looking for more levels, cool!\n" +
								  "However I'm sorry to say they are not available... yet!\n" +
								  "The idea is that I will start working on new levels\n" +
								  " when Pencil Dude reaches 100.000 downloads! So support me and \n" +
								  "Pencil Dude by sharing this game with all your friends! \n" +
								  "And before you know it, new levels will be available! Cheers!";
								  
	private string creditsString = "\n\n- Credits -\n" +
								   "Soundtrack: Alex Rivers\n" +
								   "Drawings: Jamie Stone & Chris Field\n" +
								   "Background: Pat Lane - Australia\n\n" +
								   "Design/Development/Production: Taylor Brook";
		
	// Use this for initialization
	void Start () {
		GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdMobBanner>().ShowBanner();
		float _targetaspect = (float)Screen.width / Screen.height;
		// Width over height near 1.33 means a 4:3 screen, e.g. 1024x768 gives 1.333, and the
		// camera then gets orthographic size 13.3.
		if(_targetaspect > 1.32f && _targetaspect < 1.34f)
			Camera.main.orthographicSize = 13.3f;
		// Until Start runs, the label text is empty.
		guiString = socialString;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI(){
		
		float rX = Screen.width / NativeWidth;
		float rY = Screen.height / NativeHeight;
		
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3(rX,rY,1));
		
		GUI.Label(new Rect(0, 0, NativeWidth, NativeHeight), guiString, style);
	}
	
	
	/// <summary>
	/// Toggles on each call; Equals compares contents, so any text other than the social one
	/// switches back to it.
	/// </summary>
	public void swapText(){
		if(guiString.Equals(socialString))
			guiString = creditsString;
		else
			guiString = socialString;
	}
}
