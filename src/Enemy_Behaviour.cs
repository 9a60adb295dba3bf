/*
 * Drives one enemy from patrol to chase and attack, using state inherited from
 * EnemyCommonBehaviour. Start picks the starting mode, sets health and weapon timing, and chooses
 * outfit textures by weapon type. While the player exists and health is above zero, Update checks
 * for detection, walks the waypoint loop through StayIdle_Turn, and chases once the state is
 * Alert, Attacking or Running. Distance_Chk makes each switch between attacking and running fire
 * once. Hits from the player's weapons lower health and can pause the NavMeshAgent.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Behaviour : EnemyCommonBehaviour {

	public enum Enemy_StartState
	{
		Idle,
		Walk2D
	}

	/// <summary>
	/// Walk2D starts the waypoint patrol; Idle sets the agent speed to zero so the enemy waits in
	/// place until detection.
	/// </summary>
	public Enemy_Behaviour.Enemy_StartState StartState; //DropDown State
	public bool Back, Col_Check;

	public Sprite Map_Marker;

	public GameObject NinjaHead;
	public GameObject Ninja_Body;

	public Texture[] NinjaHeadT;
	public Texture[] NinjaShirtT;
	public Texture[] NinjaPantT;

	/// <summary>
	/// Index into all three texture arrays: 0 for Unarmed or Knife_Or_Rod, 1 for Pistol, 2 for
	/// Rifle, so each array needs at least three entries.
	/// </summary>
	int N;

	void Start()
	{
		Enemy_Anim = gameObject.GetComponent<Animator>();
		Player = GameObject.Find("Player");

		EnemyNav = gameObject.GetComponent<NavMeshAgent>();

		if(StartState == Enemy_StartState.Walk2D)
		{
			Des_No = 0;
			Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
		}
		else
		{
			EnemyNav.speed = 0;
		}

		EnemyHealth = 100;
		Col_Check = true;

		switch(EnemyType)
		{
			case State.Unarmed:
				{
					Attack_Time = 2;
					Enemy_Attack = "Punch";
					Enemy_Anim.SetFloat("Blend", 0);
					Delay_Time = 2;
					Sword1.SetActive(true);
					N= 0;
					break;
				}

			case State.Knife_Or_Rod:
				{
					Sword2.SetActive(true);
					Sheild.SetActive(true);
					Attack_Time = 0.8f;
					Enemy_Attack = "BatAttack";
					Delay_Time = 1.5f;
					Enemy_Anim.SetFloat("Blend", 0.25f);
					N = 0;
					break;
				}

			case State.Pistol:
				{
					Axe.SetActive(true);
					Attack_Time = 1;
					Enemy_Attack = "PistolFire";
					Delay_Time = 2;
					Enemy_Anim.SetFloat("Blend", 0.5f);
					N = 1;
					break;
				}

			case State.Rifle:
				{
					Bow.SetActive(true);
					// Weapon_No must be a valid index into Rifle.
					Rifle[Weapon_No].SetActive(true);
					Attack_Time = 1.75f;
					Enemy_Attack = "RifleFire";
					Delay_Time = 1.5f;
					Enemy_Anim.SetFloat("Blend", 0.75f);
					N = 2;
					break;
				}
		}

		print (N);

		// If EnemyType matches no case, N stays at its default of 0.
		NinjaHead.gameObject.GetComponent<MeshRenderer>().material.mainTexture = NinjaHeadT[N];
		Ninja_Body.gameObject.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = NinjaPantT[N];
		Ninja_Body.gameObject.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = NinjaShirtT[N];

		if(gameObject.name == "PatrolOfficer")
		{
			gameObject.GetComponent<MapMarker>().markerSprite = Map_Marker;
		}
	}

	IEnumerator Alert_Me ()
	{
		yield return new WaitForSeconds (0.25f);
		Alert ();
	}

	void Update () 
	{
		if (Player.gameObject != null && EnemyHealth > 0)
		{
 			// Detection runs only while the enemy is not already engaged and First_Enemy is false.
 			if (!First_Enemy && Enemy_CurrentState != Enemy_Behavior.Alert && Enemy_CurrentState != Enemy_Behavior.Running && Enemy_CurrentState != Enemy_Behavior.Attacking) 
			{
				// Two detection rings: within 3.5 units when val is above 0.5, or within 2.5 units
				// when val is above 0.15 and Enemy_E is null. A player 3 units away with val 0.3
				// triggers neither.
				if (Vector3.Distance (gameObject.transform.position, Player.transform.position) < 3.5f && Player.GetComponent<Player_Controller> ().val >0.5f)
				{
					// Cancels a pending StayIdle_Turn, which would otherwise set the state back to
					// Idle_Walk after the alert.
					StopAllCoroutines ();
					Alert ();
					EnemyAttack ();
					EnemyCurrentState_Var = 0;
					// This replaces the Attacking state that EnemyAttack just set; either value
					// keeps the chase block below active.
					Enemy_CurrentState = Enemy_Behavior.Alert;
				}

				if (Enemy_E == null && Vector3.Distance (gameObject.transform.position, Player.transform.position) < 2.5f && Player.GetComponent<Player_Controller> ().val > 0.15f)
				{
					StopAllCoroutines ();
					Alert ();
					EnemyAttack ();
					EnemyCurrentState_Var = 0;
					Enemy_CurrentState = Enemy_Behavior.Alert;
				}

				if (StartState == Enemy_StartState.Walk2D) 
				{
					// Arriving while in Idle_Walk switches to Idle, so StayIdle_Turn starts only
					// once per waypoint.
					if (EnemyNav.isActiveAndEnabled && EnemyNav.remainingDistance > 0.1f)
					{
						EnemyNav.speed = 2;
						EnemyCurrentState_Var = 0.5f;
					} 

					else if (Enemy_CurrentState == Enemy_Behavior.Idle_Walk) 
					{
						StartCoroutine (StayIdle_Turn ());
						Walk_Chk = false;
						Enemy_CurrentState = Enemy_Behavior.Idle;
					}
				}
			}

			if (EnemyNav.isActiveAndEnabled) 
			{
				if (Enemy_CurrentState == Enemy_Behavior.Alert || Enemy_CurrentState == Enemy_Behavior.Attacking || Enemy_CurrentState == Enemy_Behavior.Running) 
				{
					EnemyNav.SetDestination (Player.transform.position);

					gameObject.transform.LookAt (Player.transform.position);
					// Inside Enemys_Distance the enemy attacks once and clears Distance_Chk;
					// moving out of range runs and sets it again, so neither call repeats every
					// frame.
					if (EnemyNav.remainingDistance < Enemys_Distance) 
					{
						if (Distance_Chk) {
							EnemyAttack ();
							Distance_Chk = false;
						}
					} 

					else if (!Distance_Chk)
					{
						Enemy_Run ();
						EndThrow ();
						Distance_Chk = true;
					}
				}
			}

			if(Enemy_CurrentState == Enemy_Behavior.Running)
			{
				gameObject.GetComponent<NavMeshAgent>().enabled = true;
				EnemyNav.speed = 3;
			}

			// Moves backward at one unit per second while Back is set; MoveBack clears it after
			// 0.5 seconds.
			if (Back)
				gameObject.transform.Translate (Vector3.back * 1 * Time.deltaTime);
		}
	}

	void EnemyAttack ()
	{
		Diactive_AllAnimationBools ();
		Enemy_CurrentState = Enemy_Behavior.Attacking;
		StopAllCoroutines ();
		StartCoroutine ("Attack");
	}

	/// <summary>
	/// Running is skipped while the enemy is moving backward.
	/// </summary>
	void Enemy_Run ()
	{
		if (!Back) 
		{
			StopAllCoroutines ();
			Run_Behind_Player ();
			Enemy_CurrentState = Enemy_Behavior.Running;
		}
	}
		
	/// <summary>
	/// Only Unarmed and Knife_Or_Rod have cases here; they enable their weapon collider and play
	/// sound 3 or 4.
	/// </summary>
	public void Weapon_Active ()
	{
		switch (EnemyType) 
		{
			case State.Unarmed:
				Sword1.GetComponent<BoxCollider>().enabled = true;
				Play_Sound(EnemySounds[3]);
				break;

			case State.Knife_Or_Rod:
				Sword2.GetComponent<BoxCollider>().enabled = true;
				Play_Sound(EnemySounds[4]);
				break;
		
		}
	}

	public void Weapon_Disactive ()
	{
		switch (EnemyType) 
		{
			case State.Unarmed:
				Sword1.GetComponent<BoxCollider>().enabled = false;			
				break;

			case State.Knife_Or_Rod:
				Sword2.GetComponent<BoxCollider>().enabled = false;			
				break;

		}
	}

	void OnCollisionEnter (Collision collision)
	{
		print (collision.gameObject.name);
		// Because && binds tighter than ||, Sword and LargeSword need a root tagged Player and
		// Col_Check, an Axe counts from any owner, and an arrow needs its own Player tag.
		if ((collision.gameObject.name == "Sword" || collision.gameObject.name == "LargeSword") && collision.gameObject.transform.root.tag == "Player" && Col_Check || (collision.gameObject.name == "Axe" || collision.gameObject.name == "arrow(Clone)" && collision.gameObject.tag == "Player")) 
		{
			// Damage per hit: Sword 20, LargeSword 25, Axe or arrow 35. Axe and arrow also stop
			// the agent until Return_Collision sets speed 3 after 0.5 seconds.
			switch (collision.gameObject.name)
			{
			case "Sword":
				Enemy_Heatlh (20);
				break;

			case "LargeSword":
				Enemy_Heatlh (25);
				break;

			case "Axe":
				Enemy_Heatlh (35);
				StartCoroutine (Return_Collision ());
				EnemyNav.speed = 0;
				break;

			case "arrow(Clone)":
				Enemy_Heatlh (35);
				StartCoroutine (Return_Collision ());
				EnemyNav.speed = 0;
				break;
			}

			// Turns off the weapon's collider so one contact deals damage once.
			collision.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}

	void OnCollisionExit (Collision collision)
	{
		if (collision.gameObject.name == "Sword" || collision.gameObject.name == "LargeSword") {
			Col_Check = true;
		}
	}

	IEnumerator Return_Collision ()
	{
		yield return new WaitForSeconds(0.5f);
		EnemyNav.speed = 3;
		Col_Check = true;
	}

	IEnumerator MoveBack ()
	{
		yield return new WaitForSeconds(0.5f);
		Back = false;

	}

	/// <summary>
	/// Waits three seconds in place, then moves to the next waypoint and wraps to 0 after the last
	/// one; with three waypoints the order is 1, 2, 0, 1.
	/// </summary>
	IEnumerator StayIdle_Turn ()
	{
		EnemyNav.speed = 0;
		EnemyCurrentState_Var = 0;
		yield return new WaitForSeconds (3);

		if (Des_No != Enemy_Destinations.Length - 1) 
		{
			Des_No++;
			EnemyNav.SetDestination(Enemy_Destinations[Des_No].transform.position);
		}
		else 
		{
			Des_No = 0;
			EnemyNav.SetDestination(Enemy_Destinations[0].transform.position);
		}
		Enemy_CurrentState  = Enemy_Behavior.Idle_Walk;
	}
}
