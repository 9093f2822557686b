using UnityEngine;

public class PlayerControl : MonoBehaviour {

	[HideInInspector] public bool moved;
	[HideInInspector] public bool death;
	[HideInInspector] public bool finished;

	// The scene's timer; its time is the level's score at the finish.
	public timeScript_GUI timeScript;

	// Update is called once per frame
	void Update () {
		// The run starts at the first touch or mouse click.
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
			moved = true;
	}

	void OnTriggerEnter2D (Collider2D other) {
		// Once the run has ended nothing more changes.
		if (finished || death)
			return;

		if (other.gameObject.tag == "Death")
			death = true;

		if (other.gameObject.tag == "Finish") {
			finished = true;
			highscoreManager.setHighScore(timeScript.timeSinceLevelLoadInt);
			gameServicesManager.submitScore(timeScript.timeSinceLevelLoadInt);
		}
	}
}
