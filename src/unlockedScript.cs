/*
 * Marks a level button locked while the previous level has no saved score, showing a scratched-out
 * sprite and disabling the collider_pressed on this object or a parent.
 */
using UnityEngine;

public class unlockedScript : MonoBehaviour {

	public int level;
	public Sprite scratchedOut;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if (highscoreManager.getHighScoreFromLevel(level-1) == 0)
		{
			this.gameObject.GetComponent<SpriteRenderer>().sprite = scratchedOut;
			this.gameObject.GetComponentInParent<collider_pressed>().active = false;
		}
		else
		{
			this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
			this.gameObject.GetComponentInParent<collider_pressed>().active = true;
		}
	}
}
