using UnityEngine;
using System.Collections.Generic;

public class Indicator : MonoBehaviour {

	public List<GameObject> Enemies;
	GameObject Player;

	void Start () {
		Player = GameObject.Find("Player");
		Enemies = new List<GameObject>(GameObject.FindGameObjectsWithTag("Enemy"));
	}

	// Turns about y to point from the player at the nearest enemy still in the list.
	void Update () {
		GameObject Nearest = null;
		foreach (GameObject E in Enemies) {
			if (E != null && (Nearest == null || Distance(E) < Distance(Nearest))) {
				Nearest = E;
			}
		}
		if (Nearest != null) {
			Vector3 Dir = Nearest.transform.position - Player.transform.position;
			transform.rotation = Quaternion.Euler(0, Mathf.Atan2(Dir.x, Dir.z) * Mathf.Rad2Deg, 0);
		}
	}

	float Distance (GameObject E) {
		return Vector3.Distance(Player.transform.position, E.transform.position);
	}
}
