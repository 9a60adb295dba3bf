// Stand-in for the touch joystick asset package: not the package. The host sets StickValue where a
// finger holds the stick; each frame off centre raises On_JoystickMove, and the frame it comes
// back to centre raises On_JoystickMoveEnd once.
using UnityEngine;

public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickValue;

	// The stick's angle from straight up, clockwise.
	public float Axis2Angle (bool inDegree) {
		float Angle = Mathf.Atan2(joystickValue.x, joystickValue.y);
		return inDegree ? Angle * Mathf.Rad2Deg : Angle;
	}
}

public class EasyJoystick : MonoBehaviour {
	public delegate void JoystickMoveHandler (MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveHandler On_JoystickMoveEnd;

	public Vector2 StickValue;
	bool Moving;

	void Update () {
		MovingJoystick Move = new MovingJoystick { joystickName = name, joystickValue = StickValue };
		if (StickValue != Vector2.zero) {
			Moving = true;
			On_JoystickMove?.Invoke(Move);
		} else if (Moving) {
			Moving = false;
			On_JoystickMoveEnd?.Invoke(Move);
		}
	}
}
