using UnityEngine;

public class MissionSelectionUI : MonoBehaviour {

	public static MissionSelectionUI instance;
	// The mission chosen in the menu: 1, or 2 for the levels stored after mission 1's fifteen.
	public int Mission_No = 1;

	void Awake () {
		instance = this;
	}
}
