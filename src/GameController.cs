using UnityEngine;

public class GameController : MonoBehaviour {

	public SoundController soundController;

	/// <summary>
	/// Stores the level after the one just played in "unlockedMissions" as "mission_level", the
	/// form Game_Controller writes ("2_1"); a later level stored already is kept.
	/// </summary>
	public void UnlockNextStage () {
		int Mission = MissionSelectionUI.instance.Mission_No;
		int Level = PlayerPrefs.GetInt("Level") + 1;
		string[] Unlocked = PlayerPrefs.GetString("unlockedMissions", "1_1").Split('_');
		int U_Mission = int.Parse(Unlocked[0]);
		if (Mission > U_Mission || (Mission == U_Mission && Level > int.Parse(Unlocked[1]))) {
			PlayerPrefs.SetString("unlockedMissions", Mission + "_" + Level);
		}
	}
}
