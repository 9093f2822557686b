using UnityEngine;

public class android_BackButtonScript : MonoBehaviour {

	public bool quitApp;
	// If quitApp == false
	public int goToSceneNr;
	// If false you will exit level
	public bool pauseGame;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
	        // Time.timeScale carries over across scene loads, so it is reset before leaving a
	        // level that may be paused.
	        Time.timeScale = 1;
	        if (quitApp == true)
	          Application.Quit();
	        else
	        {
	          if (pauseGame == true)
	          {
                  // Pause toggles only while the player is neither finished nor dead. Either way,
                  // the return means no scene is loaded.
                  if (!(GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().finished
                      || GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().death))
                      GameObject.FindGameObjectWithTag("pause_Script").GetComponent<Pause_GUI>().paused  
	              = !GameObject.FindGameObjectWithTag("pause_Script").GetComponent<Pause_GUI>().paused;
	            return; 
	          }
	          Application.LoadLevel(goToSceneNr); 
	        }
	    }
	}
}
