/*
 * Shows the star sprite when a level's saved high score is nonzero and below its threshold.
 */
using UnityEngine;

public class starSpriteHandlerScript : MonoBehaviour {

	public int level;
	public Sprite starSprite;
	public static int[] starScoreArray = new int[]
		{16500, 22500, 25000, 26000, 26000, 24500, 27000, 26000, 31000,
			35000, 29500, 32000, 54000, 43500, 70000};

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if (highscoreManager.getHighScoreFromLevel(level) == 0)
		            return;

		// Level N reads entry N-1, so level 1 compares against 16500.
		if (highscoreManager.getHighScoreFromLevel(level) < starScoreArray[level-1])
			this.gameObject.GetComponent<SpriteRenderer>().sprite = starSprite;
	}
}
