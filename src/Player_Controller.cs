/*
 * Moves the player from joystick events. Each move turns the body up to 15 degrees toward the
 * stick angle; unless Btn_PressedChk is set, it also walks, runs or crawls forward at a speed
 * scaled by stick magnitude. Releasing the stick returns the posture to rest.
 */
using UnityEngine;

public class Player_Controller : MonoBehaviour {
	
	private Player_BehaviourController PBC;

	public float val;

	void Start()
	{
		PBC = gameObject.GetComponent<Player_BehaviourController>();
		gameObject.transform.parent = null;
	}
	
	/// <summary>
	/// Handlers are added on enable and removed on disable and destroy, so an inactive player
	/// ignores the joystick.
	/// </summary>
	void OnEnable()
	{
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	
	void OnDisable()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}

	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	void On_JoystickMoveEnd(MovingJoystick move)
	{
		if(move.joystickName == "Joy_Controller")
		{
			PBC.Player_Idle();
		}

		PBC.Player_Anim.speed = 1f;
	}
	
	void On_JoystickMove(MovingJoystick move)
	{
		bool C = true;

		float joystickAngle = move.Axis2Angle(true);

		Vector3 currentAngle = transform.localEulerAngles;
		
		joystickAngle = Mathf.MoveTowardsAngle(currentAngle.y,joystickAngle,15);
		transform.rotation = Quaternion.Euler(new Vector3(0,joystickAngle,0));
		
		val = move.joystickValue.magnitude;
		
		if(!PBC.Btn_PressedChk)
		{
			PBC.Weapon_Disactive();

			if(move.joystickName == "Joy_Controller")
			{
				// Magnitudes of 0.1 or less do not move; below 0.5 moves 2.5 times magnitude per
				// second, and 0.5 or more moves 3.75 times, so 0.8 gives 3 units per second.
				if(val > 0.1f && val < 0.5f)
				{
					if(!PBC.Crawl_Check)
					{
						PBC.Player_Walk();
					}
					else if(PBC.Crawl_Check == C)
					{
						PBC.Player_Crawl();
						PBC.Player_Anim.speed = val;
						PBC.Player_Anim.speed = val;
					}
					
					
					transform.Translate(Vector3.forward * val * 2.5f * Time.deltaTime);
				}
				else if(val >= 0.5f)
				{
					if(!PBC.Crawl_Check)
					{
						PBC.Player_Run();
					}
					else if(PBC.Crawl_Check == C)
					{
						PBC.Player_Crawl();
						PBC.Player_Anim.speed = val;
					}

					transform.Translate(Vector3.forward * val * 3.75f * Time.deltaTime);
				}
			}
		}
	}

}
