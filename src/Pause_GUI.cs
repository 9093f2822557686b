/*
 * Freezes play while paused is true and builds a pause screen around it. On the first paused frame
 * Update shows the ad banner, spawns back and restart buttons and a white overlay at the camera
 * and swaps the toggle sprite. On unpausing it removes all of these and restores time, and OnGUI
 * draws the scaled label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pause_GUI : MonoBehaviour {
	
	[HideInInspector]
	public bool paused;
	public GameObject backButton;
	public GameObject restartButton;
	public GameObject pauseButton;
	public GUIStyle style;
	public Sprite pauseButtonSprite;
	public Sprite playButtonSprite;
	public GameObject whiteOverlay;
	private GameObject whiteOverlayInstance;
	private bool adInstantiated;
	private PlayerControl script;
	private GameObject temp_backButton;
	private GameObject temp_restartButton;
	private GameObject pausePlayButton;
	private GameObject temp_googleAds;
	
	/// <summary>
	/// Starts true so the teardown branch does nothing until a pause has actually built the screen.
	/// </summary>
	private bool destroyed	 = true;
	
	private float NativeWidth	=	1280f;
	private float NativeHeight	=	 720f;
	
	private bool doOnce	=	true;
	
	// Use this for initialization
	void Start () {
		
		script = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		
		pausePlayButton = Instantiate(pauseButton, Camera.main.gameObject.transform.position, Quaternion.identity) as GameObject;
		pausePlayButton.GetComponent<SpriteRenderer>().sprite = pauseButtonSprite;
	}
	
	// Update is called once per frame
	void Update () {
		if (paused) {
			Time.timeScale = 0;
			destroyed = false;
			if(doOnce){
				GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdMobBanner>().ShowBanner();
				Vector3 temp_pausePlayPos = Camera.main.gameObject.transform.position;
				temp_backButton = Instantiate(backButton, temp_pausePlayPos, Quaternion.identity) as GameObject;
				temp_restartButton = Instantiate(restartButton, temp_pausePlayPos, Quaternion.identity) as GameObject;
				doOnce = false;
				pausePlayButton.GetComponent<SpriteRenderer>().sprite = playButtonSprite;
				temp_pausePlayPos.z = -9f;
				whiteOverlayInstance = Instantiate(whiteOverlay, temp_pausePlayPos, Quaternion.identity) as GameObject;
			}
		} else if(!paused && !destroyed){
			GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdMobBanner>().HideBanner();
			Destroy(temp_backButton);
			Destroy(temp_restartButton);
			destroyed = true;
			doOnce = true;
			Time.timeScale = 1;
			pausePlayButton.GetComponent<SpriteRenderer>().sprite = pauseButtonSprite;
			Destroy (whiteOverlayInstance);
		}
		// Checked every frame whatever the pause state, so the toggle is removed once the player
		// dies or finishes.
		if(script.death || script.finished){
			Destroy(pausePlayButton);
		}
	}
	
	void OnGUI(){
		
		if(!paused)
			return;
		// Scales the 1280x720 layout to the real screen; at 1920x1080 both factors are 1.5.
		float rX = Screen.width / NativeWidth;
		float rY = Screen.height / NativeHeight;
		
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3(rX,rY,1));
		GUI.enabled = paused;
		
		GUI.Label(new Rect(0, 0, NativeWidth, 500), "Paused", style);
	}
	
	void OnApplicationFocus(bool pauseStatus){
		// Pauses only after the level has run over a second and while the run is still live, so a
		// focus callback on a finished or failed run leaves it unpaused.
		if(pauseStatus && Time.timeSinceLevelLoad > 1 && !script.finished && !script.death)
			paused = true;
	}
	
	IEnumerator ReloadGame(){
		yield return new WaitForSeconds(0);
		// timeScale is global and survives the reload, so it is reset here or the reloaded level
		// would start frozen.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
}
