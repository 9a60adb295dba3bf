/*
 * Plays the in-game music on this object's AudioSource only while Constants reports music on.
 * Awake sets the shared instance.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController instance;
	public AudioClip InGameMusic;

	void Awake () {
		instance = this;
	}

	public void StopMusic () {
		GetComponent<AudioSource>().Stop();
	}

	public void PlayInGameMusic () {
		if (Constants.isMusicOn()) {
			GetComponent<AudioSource>().clip = InGameMusic;
			GetComponent<AudioSource>().Play();
		}
	}
}
