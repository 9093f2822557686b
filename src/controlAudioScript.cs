using UnityEngine;

public class controlAudioScript : MonoBehaviour
{
	public Sprite audioEnabled;
	public Sprite audioDisabled;
	public bool manageSoundEffects; // false == context music
	
	/// <summary>
	/// A stored 0 means enabled and 1 disabled. A missing key reads as 0, so audio starts enabled.
	/// </summary>
	private int isZeroIfEnabled;
	private string playerPrefsID;

	// Use this for initialization
	void Awake ()
	{
		if (manageSoundEffects)
			playerPrefsID = "sound_enabled";
		else
			playerPrefsID = "music_enabled";

		// This is read only once, so changes made by another instance using the same key are not
		// seen here.
		isZeroIfEnabled = PlayerPrefs.GetInt (playerPrefsID);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each ended touch on the button flips the value and saves it right away. The sprite then
		// follows it every frame.
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				Vector3 touchToWorldPoint = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				if (GetComponent<Collider2D>().OverlapPoint (touchToWorldPoint)) {                                        
					if (isZeroIfEnabled == 1)
						isZeroIfEnabled = 0;
					else
						isZeroIfEnabled = 1;

					PlayerPrefs.SetInt(playerPrefsID, isZeroIfEnabled);
				}
			}
		}
		// change sprite depending on if audio is enabled or not
		if (isZeroIfEnabled == 0)
			GetComponent<SpriteRenderer> ().sprite = audioEnabled;
		else
			GetComponent<SpriteRenderer> ().sprite = audioDisabled;
	}
}
