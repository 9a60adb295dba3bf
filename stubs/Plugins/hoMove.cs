// Stand-in for the waypoint path asset package: not the package. Moves its object along a loop of
// waypoints at speed, facing the way it goes.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public GameObject[] Waypoints;
	public float speed = 3;
	// On Resume, head first to the nearest waypoint to rejoin the path.
	public bool moveToPath;
	int Point;
	bool Moving = true;

	void Update () {
		if (!Moving || Waypoints.Length == 0) return;
		Vector3 Target = Waypoints[Point].transform.position;
		if (Target != transform.position) transform.rotation = Quaternion.LookRotation(Target - transform.position);
		transform.position = Vector3.MoveTowards(transform.position, Target, speed * Time.deltaTime);
		if (transform.position == Target) Point = (Point + 1) % Waypoints.Length;
	}

	public void Pause () { Moving = false; }

	public void Stop () {
		Moving = false;
		Point = 0;
	}

	public void Resume () {
		if (moveToPath) {
			for (int i = 0; i < Waypoints.Length; i++) {
				if (Vector3.Distance(transform.position, Waypoints[i].transform.position) < Vector3.Distance(transform.position, Waypoints[Point].transform.position)) Point = i;
			}
		}
		Moving = true;
	}
}
