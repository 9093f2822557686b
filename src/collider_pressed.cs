using UnityEngine;

public class collider_pressed : MonoBehaviour {

	public bool countFromFirstLevel;
	public int startLevel = 1;
	public bool restartLevel;
	
	public bool onlyMovePlayer;
	public Vector2 movePlayerTo = new Vector2(0,0);
	
	public bool pauseGame;
	private Pause_GUI pauseScript;

	public bool startNextLevel;

	// Quick fix that makes the player be displayed the tutorial on first boot
	public bool checkForTutorial;

	/// <summary>
	/// unlockedScript clears this so presses on locked levels are ignored.
	/// </summary>
	[HideInInspector] public bool active = true;

	// Use this for initialization
	void Start () {
		if (pauseGame)
			pauseScript = GameObject.FindGameObjectWithTag("pause_Script").GetComponent<Pause_GUI>();

		// This runs once in Start, so with countFromFirstLevel a startLevel of 1 loads scene index
		// 2.
		if (countFromFirstLevel)
			startLevel++;
	}
	
	// Update is called once per frame
	void Update () {
		if (!active) return;

		// Android implementation for touch functionality
		if (Input.touchCount > 0)
		{
			// Only the first touch is checked, and it acts when the touch ends.
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Vector3 touchToWorldPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
	            
				if (GetComponent<Collider2D>().OverlapPoint(touchToWorldPoint))
				{
					Time.timeScale = 1;	

					// The tutorial loads only if level 1 has no score yet, and then the press
					// ends there, as on the mouse path.
					if (checkForTutorial && PlayerPrefs.GetInt("TUTORIAL") == 0) {
						PlayerPrefs.SetInt("TUTORIAL", 1);
						if (highscoreManager.getHighScoreFromLevel(1) == 0) {
							Application.LoadLevel("Tutorial");
							return;
						}
					}

					if (onlyMovePlayer)
					{
						// move player to next checkpoint
						GameObject thePlayer = GameObject.FindGameObjectWithTag("Player");
						thePlayer.transform.position = movePlayerTo;
						return;
					}
					if (pauseGame)
					{
						// pause game
						pauseScript.paused = !pauseScript.paused;
						return;
					}
					if (restartLevel)
					{
						Application.LoadLevel(Application.loadedLevel);
						return;
					}
					if (startNextLevel)
					{
						Application.LoadLevel(Application.loadedLevel+1);
						return;
					}
					Application.LoadLevel(startLevel);						
				}
			}
		}
	}

	void OnMouseDown ()
	{
		if (!active) return;

		// Mouse implementation for pc functionality
		if ((!(Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.Android)) )
		{
			Vector3 mouseToWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (GetComponent<Collider2D>().OverlapPoint(mouseToWorldPoint))
			{
		        Time.timeScale = 1;

				if (checkForTutorial && PlayerPrefs.GetInt("TUTORIAL") == 0) {
					PlayerPrefs.SetInt("TUTORIAL", 1);

					Application.LoadLevel("Tutorial");
					return;
				}

				if (onlyMovePlayer)
				{
					// move player to next checkpoint
					GameObject thePlayer = GameObject.FindGameObjectWithTag("Player");
					thePlayer.transform.position = movePlayerTo;
					return;
				}
				if (pauseGame)
				{
					// pause game
					pauseScript.paused = !pauseScript.paused;
					return;
				}
				// Touch checks restartLevel before startNextLevel, but here the order is reversed.
				// This matters only when both are set.
				if (startNextLevel)
				{
					Application.LoadLevel(Application.loadedLevel+1);
					return;
				}
				if (restartLevel)
				{
					Application.LoadLevel(Application.loadedLevel);
					return;
				}
				Application.LoadLevel(startLevel);
			}
		}
	}
}
