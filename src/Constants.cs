using UnityEngine;

public class Constants {

	// The player's settings; sound and music are on until the player turns them off.
	public static bool isSoundOn () {
		return PlayerPrefs.GetInt("Sound", 1) == 1;
	}

	public static bool isMusicOn () {
		return PlayerPrefs.GetInt("Music", 1) == 1;
	}
}
