/*
 * Mutes this object's AudioSource while the music_enabled preference equals 1, rechecking every
 * frame so changes apply at once.
 */
using UnityEngine;

public class manageAudioOnCamaeraScript : MonoBehaviour
{
	private AudioSource	audio;
	void Awake()
	{
		audio = gameObject.GetComponent<AudioSource>();
		if (PlayerPrefs.GetInt("music_enabled")==1)
			audio.mute= true;
		else
			audio.mute=false;
	}
	
	void Update()
	{
		if (PlayerPrefs.GetInt("music_enabled")==1)
			audio.mute= true;
		else
			audio.mute=false;
		
	}
}
