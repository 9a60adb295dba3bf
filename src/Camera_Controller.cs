using UnityEngine;

public class Camera_Controller : MonoBehaviour {

	public GameObject Player;
	Vector3 Offset;
	float Angle;
	bool Circle;

	void Start () {
		Offset = transform.position - Player.transform.position;
	}

	// Follows the player at the starting offset; after ChangeMode it circles the player at 20
	// degrees a second.
	void LateUpdate () {
		if (Circle) {
			Angle += 20 * Time.deltaTime;
		}
		transform.position = Player.transform.position + Quaternion.Euler(0, Angle, 0) * Offset;
		transform.LookAt(Player.transform.position);
	}

	void ChangeMode () {
		Circle = true;
	}

	void ReturnMode () {
		Circle = false;
		Angle = 0;
	}
}
