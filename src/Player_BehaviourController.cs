/*
 * Drives the player character by tracking which weapon tier is held and which posture is active.
 * It turns button presses, joystick calls and collisions into Animator parameters, weapon object
 * toggles, damage and pickups. Movement calls set a target posture value, which FixedUpdate eases
 * toward and pushes into four blend-tree parameters. The shared Btn_PressedChk flag blocks
 * joystick movement during actions and hits. Enemy weapons reduce health reported to
 * Game_Controller, and DO-tagged objects are pickups saved in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Player_BehaviourController : MonoBehaviour {

	public static Player_BehaviourController Instance;

	[HideInInspector]
	public enum State
	{
		Unarmed,Knife_Or_Rod,Pistol,Rifle
	};

	public State PlayerState;

	[HideInInspector]
	public enum Behaviour
	{
		Idle,Crouch,Walk,Run,CrouchRun
	};

	[HideInInspector]
	public Behaviour PlayerBehaviour;

	/// <summary>
	/// Unlock flags for the weapon cycle; WeaponChange_Btn will not enter a tier whose flag is
	/// false.
	/// </summary>
	public bool KnifeORROD_Check;
	public bool Pistol_Check;
	public bool Rifle_Check;
	public bool Crawl_Check;
	public bool Crouch_Check;
	/// <summary>
	/// While set, Player_Controller skips walking, running and crawling, so attacks and hit
	/// reactions pin the player in place.
	/// </summary>
	public bool Btn_PressedChk;
	/// <summary>
	/// Cleared on button release and restored 0.05 s later by AllowBtn_Press; attacks and release
	/// resets are skipped in that window.
	/// </summary>
	public bool Allow_BtnPress;
	public bool Col_Check;

	public Animator Player_Anim;
	private float BlendValue;
	private float PlayerLastState_Var;
	[HideInInspector]
	public float PlayerCurrentState_Var;
	private float HealthValue;
	/// <summary>
	/// Index into Weapons for the Rifle tier; it must be valid for Weapons, and it also picks the
	/// firing animation speed.
	/// </summary>
	public int WeaponNo;

	public GameObject Hand1,Sword1,Sword2,Shield,Pistol,Rifle;
	public GameObject Pistol_Muzzle,Bullet,BloodEffect,Controller_UI;
	public GameObject Aim,Bullet_FirePos,Axe,AxePos;
	public GameObject Arrow,Arrowtofire,Arrow_Pos;
	public GameObject[] Weapons,Muzzles;
	public GameObject[] CCTVS;
	private GameObject B;

	public AudioClip[] PlayerSounds;
	[HideInInspector]
	public Collider[] Cols;

	void Start()
	{
		if(Instance == null)
		{
			Instance = this;
		}

		Allow_BtnPress = true;
		Player_Anim = gameObject.GetComponent<Animator>();

		PlayerState = State.Unarmed;
		PlayerCurrentState_Var = 0.5f;
		HealthValue = 100f;

		// Each saved Weapon level unlocks its tier and all lower ones; any other value, including
		// a missing key read as 0, leaves every tier locked.
		switch(PlayerPrefs.GetInt("Weapon"))
		{
		case 1:
			KnifeORROD_Check = true;
			break;
		case 2:
			KnifeORROD_Check = true;
			Pistol_Check = true;
			break;
		case 3:
			KnifeORROD_Check = true;
			Pistol_Check = true;
			Rifle_Check = true;
			break;
		};

		Col_Check = true;
		StartCoroutine(Active_NAgent());
	}

	IEnumerator Active_NAgent()
	{
		yield return new WaitForSeconds(0.75f);
		gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
	}

	void FixedUpdate()
	{
		// With fixedDeltaTime 0.02 the factor is 0.15, so moving from 0.5 toward 1 the value gains
		// 0.075 in the first step, then 15% of the remaining gap each step.
		PlayerLastState_Var = Mathf.Lerp(PlayerLastState_Var,PlayerCurrentState_Var,7.5f*Time.fixedDeltaTime);
		AllBlendTrees_ValueChanger(PlayerLastState_Var);
	}

	/// <summary>
	/// Cycles Unarmed, Knife_Or_Rod, Pistol, Rifle, then back to Unarmed after hiding all weapon
	/// objects. From Knife_Or_Rod or Pistol, a locked next tier drops to Unarmed. From Unarmed with
	/// the knife locked, the state stays Unarmed and no sword is shown.
	/// </summary>
	public void WeaponChange_Btn()
	{
		TurnOff_Weapon();

		switch(PlayerState)
		{
		case State.Unarmed:

			if(KnifeORROD_Check)
			{
				PlayerState = State.Knife_Or_Rod;
				Player_Anim.SetFloat("Blend",0.25f);
				Sword2.SetActive(true);
				Shield.SetActive(true);
			}
			
			break;
		case State.Knife_Or_Rod:
			
			if(Pistol_Check)
			{
				PlayerState = State.Pistol;
				Player_Anim.SetFloat("Blend",0.5f);
				Pistol.SetActive(true);
			}
			else
			{
				PlayerState = State.Unarmed;
				Sword1.SetActive(true);
				Player_Anim.SetFloat("Blend",0f);
			}
			
			break;
		case State.Pistol:
			
			if(Rifle_Check)
			{
				PlayerState = State.Rifle;
				Player_Anim.SetFloat("Blend",0.75f);

				Weapons[WeaponNo].SetActive(true);
			}
			else
			{
				PlayerState = State.Unarmed;
				Sword1.SetActive(true);
				Player_Anim.SetFloat("Blend",0f);
			}
			
			break;
			
		case State.Rifle:
			PlayerState = State.Unarmed;
			Sword1.SetActive(true);
			Player_Anim.SetFloat("Blend",0f);
			break;
		};

		// Kept so Prone_Up and button release can restore the weapon's Blend after crawling sets
		// it to 1.
		BlendValue = Player_Anim.GetFloat("Blend");
		Arrow.SetActive(false);
	}

	void TurnOff_Weapon()
	{
		Sword1.SetActive(false);
		Sword2.SetActive(false);
		Shield.SetActive(false);
		Pistol.SetActive(false);
		Weapons[WeaponNo].SetActive(false);
	}

	public void PlayerBehaviour_OnBtn(string Btn)
	{
		switch(Btn)
		{
		case "Crouch":

			if(!Crouch_Check)
			{
				PlayerBehaviour = Behaviour.Crouch;
				PlayerCurrentState_Var = 0.25f;
				Crouch_Check = true;
			}
			else
			{
				PlayerBehaviour = Behaviour.Idle;
				PlayerCurrentState_Var = 0.5f;
				Crouch_Check = false;
			}

			Arrow.SetActive(false);
			break;
			
		case "Prone_Down":
			
			Crawl_Check = true;

			Player_Anim.SetBool("Prone_Crouch",false);
			Player_Anim.SetBool("Crouch_Prone",true);
			Player_Anim.SetFloat("Blend",1f);

			Arrow.SetActive(false);
			break;
			
		case "Prone_Up":

			Crawl_Check = false;
			
			Player_Anim.SetBool("Crouch_Prone",false);
			Player_Anim.SetBool("Prone_Crouch",true);
			Player_Anim.SetFloat("Blend",BlendValue);

			break;

		case "Attack":

			if(Allow_BtnPress)
			{
				switch(PlayerState)
				{
				case State.Unarmed:
					
					// Melee attacks start only when their bool is clear, so repeat presses do not
					// re-alert enemies until a release resets it.
					if(!Player_Anim.GetBool("Punch"))
					{
						Player_Anim.SetBool("Punch",true);
						Alert_Enemy(5);
					}
					
					break;
					
				case State.Knife_Or_Rod:
					
					if(!Player_Anim.GetBool("Rod_Knife_Attack"))
					{
						Player_Anim.SetBool("Rod_Knife_Attack",true);
						Alert_Enemy(5);
					}
					
					break;
				case State.Pistol:
					
					Player_Anim.SetBool("PistolShoot",true);
					Aim_Target();

					// The alert radius grows with the weapon: 5 for melee, 8 for the pistol tier,
					// 12 for the rifle tier.
					Alert_Enemy(8);
					break;
					
				case State.Rifle:
					
					Aim_Target();

					// Any other WeaponNo keeps the current speed; release sets the speed back to
					// 1.
					switch(WeaponNo)
					{
					case 0:
						Player_Anim.speed = 2f;
						break;
					case 1:
						Player_Anim.speed = 6f;
						break;
					case 2:
						Player_Anim.speed = 7f;
						break;
					};
					
					Player_Anim.SetBool("RifleShoot",true);
					Alert_Enemy(12);
					break;

				default:
					break;
				};

			}

			break;

		case "Kick":

			break;
			
		};

		// Every button except Crouch sets Btn_PressedChk, including Kick and unknown names, which
		// halts joystick movement until release.
		if(Btn != "Crouch")
		{
			Btn_PressedChk = true;
		}
	}

	/// <summary>
	/// Aim is cleared, then set to the nearest Enemy- or Dog-tagged collider in a 5-unit sphere;
	/// the player turns toward the current pick after each tagged collider. With no such collider,
	/// Aim stays null and the player does not turn.
	/// </summary>
	void Aim_Target()
	{
		Aim = null;

		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, 5f);

		float R = 10f; 


		foreach(Collider target in hitColliders)
		{
			if(target.gameObject.tag == "Enemy" || target.gameObject.tag == "Dog")
			{
				GameObject t = target.gameObject;

				if(Vector3.Distance(gameObject.transform.position, t.transform.position) < R)
				{
					R = Vector3.Distance(gameObject.transform.position, t.transform.position);

					Aim = t;
				}

				gameObject.transform.LookAt(Aim.transform.position);
			}
		}
	}

	/// <summary>
	/// Overwrites Cols with everything in radius R, then calls Alert on each collider that has an
	/// Enemy_Behaviour.
	/// </summary>
	public void Alert_Enemy(int R)
	{
		Cols = Physics.OverlapSphere(gameObject.transform.position, R);
		Alerting_Enemy();
	}

	void Alerting_Enemy()
	{
		foreach(Collider target in Cols)
		{
			if(target.gameObject.GetComponent<Enemy_Behaviour>() != null)
			{
				target.gameObject.GetComponent<Enemy_Behaviour>().Alert();
			}
		}
	}

	public void Player_Idle()
	{
		if(!Crawl_Check)
		{
			switch(PlayerBehaviour)
			{
			case Behaviour.Idle:
				PlayerCurrentState_Var = 0.5f;
				break;
			case Behaviour.Crouch:
				PlayerCurrentState_Var = 0.25f;
				break;
			};
		}
		else
		{
			Player_Anim.SetBool("Crawl",false);
		}
	}

	public void Player_Walk()
	{
		switch(PlayerBehaviour)
		{
		case Behaviour.Idle:
			PlayerCurrentState_Var = 0.75f;
			break;
		case Behaviour.Crouch:
			PlayerCurrentState_Var = 0f;
			break;
		};

		Arrow.SetActive(false);
	}

	public void Player_Crawl()
	{
		Player_Anim.SetBool("Crawl",true);
		Player_Anim.SetFloat("Blend",1f);
	}

	public void Player_Run()
	{
		switch(PlayerBehaviour)
		{
		case Behaviour.Idle:
			PlayerCurrentState_Var = 1f;
			break;
		case Behaviour.Crouch:
			PlayerCurrentState_Var = 0f;
			break;
		};
	}

	public void Weapon_Picked(string Weapon)
	{
		switch(Weapon)
		{
		case "Knife_Rod":
			KnifeORROD_Check = true;
			break;

		case "Pistol":
			Pistol_Check = true;
			break;
		case "Rifle":
			Rifle_Check = true;
			break;
		};
	}

	/// <summary>
	/// Clears every attack bool and restores Blend and speed, but only when presses are allowed.
	/// Btn_PressedChk is always cleared, and a new 0.05 s lockout always starts.
	/// </summary>
	public void PlayerBehaviour_OnBtnReleased()
	{
		if(Allow_BtnPress)
		{
			switch(PlayerBehaviour)
			{
			case Behaviour.Idle:
				PlayerBehaviour = Behaviour.Idle;
				PlayerCurrentState_Var = 0.5f;
				break;
			case Behaviour.Crouch:
				PlayerBehaviour = Behaviour.Crouch;
				PlayerCurrentState_Var = 0.25f;
				break;
				
			};

			Player_Anim.SetBool("Crawl",false);

			Player_Anim.SetBool("Punch",false);
			Player_Anim.SetBool("Rod_Knife_Attack",false);

			Player_Anim.SetBool("PistolShoot",false);
			Player_Anim.SetBool("RifleShoot",false);


			Player_Anim.SetFloat("Blend",BlendValue);
			Player_Anim.speed = 1f;
		}

		Btn_PressedChk = false;


		Allow_BtnPress = false;
		StartCoroutine(AllowBtn_Press());
	}

	IEnumerator AllowBtn_Press()
	{
		yield return new WaitForSeconds(0.05f);
		Allow_BtnPress = true;
	}

	void AllBlendTrees_ValueChanger(float Val)
	{
		Player_Anim.SetFloat("Unarmed",Val);
		Player_Anim.SetFloat("Knife",Val);
		Player_Anim.SetFloat("Pistol",Val);
		Player_Anim.SetFloat("Rifle",Val);
	}

	/// <summary>
	/// In the pistol tier it spawns a thrown axe and hides the pistol; in the rifle tier it shows
	/// the nocked arrow. EndThrow reverses this and spawns the fired arrow, and both spawned
	/// objects are tagged Player.
	/// </summary>
	public void StartThrow()
	{
		switch(PlayerState)
		{
		case State.Pistol:
			B = Instantiate(Axe,Bullet_FirePos.transform.position,Bullet_FirePos.transform.rotation) as GameObject;
			B.tag = "Player";
			Pistol.SetActive(false);
			Aim_Target();
			break;
		case State.Rifle:
			Arrow.SetActive(true);
			Aim_Target();
			break;
		};
	}

	public void EndThrow()
	{
		switch(PlayerState)
		{
		case State.Pistol:
			Pistol.SetActive(true);
			break;

		case State.Rifle:
			
			Arrow.SetActive(false);

			B = Instantiate(Arrowtofire,Arrow_Pos.transform.position,Arrow_Pos.transform.rotation) as GameObject;
			B.tag = "Player";

			break;
		};
	}

	/// <summary>
	/// Remove_HitEffects is started by name so OnCollisionEnter can stop a pending one. Repeated
	/// hits therefore restart the 1 s delay before Go fires and movement unblocks.
	/// </summary>
	public void Hit()
	{
		BloodEffect.GetComponent<ParticleSystem>().Play();

		Btn_PressedChk = true;

		StartCoroutine("Remove_HitEffects");
	}

	void OnCollisionEnter(Collision collision)
	{
		// Swords count only when their root is tagged Enemy, and arrow(Clone) only when it is
		// itself tagged Enemy. Axe, the wolf head, arrow and DragonFire count by name alone.
		if(((collision.gameObject.name == "Sword" || collision.gameObject.name == "LargeSword") && collision.gameObject.transform.root.tag == "Enemy") || ((collision.gameObject.name == "Axe" || (collision.gameObject.name == "arrow(Clone)" && collision.gameObject.tag == "Enemy")) || collision.gameObject.name == "STANDARD_WOLF_ Head" || collision.gameObject.name == "arrow" || collision.gameObject.name == "DragonFire"))
		{
			// Disabling the striking object's collider keeps the same strike from landing twice.
			// DragonFire uses a SphereCollider and each other match a BoxCollider.
			if(collision.gameObject.name == "EnemyBullet" || collision.gameObject.name == "DragonFire")
			{
				collision.gameObject.GetComponent<SphereCollider>().enabled = false;
			}
			else
			{
				collision.gameObject.GetComponent<BoxCollider>().enabled = false;
			}

			StopCoroutine("Remove_HitEffects");
			Hit();

			// Damage out of 100 health: 1.5 for Sword or Axe, 2.5 for LargeSword or wolf head, 4
			// for arrow, 4.5 for arrow(Clone), 15 for DragonFire.
			switch(collision.gameObject.name)
			{
			
			case "Sword":
				
				Damage(1.5f);
				Kill_Colliders(collision);
				
				break;
				
			case "LargeSword":
				
				Damage(2.5f);
				Kill_Colliders(collision);
				
				break;
				
			case "Axe":
				
				Damage(1.5f);
				Kill_Colliders(collision);
				
				break;
				
				
			case "arrow(Clone)":
				
				Damage(4.5f);
				Kill_Colliders(collision);
				
				break;

			case "STANDARD_WOLF_ Head":
				
				Damage(2.5f);
				Kill_Colliders(collision);
				
				break;

			case "arrow":
				
				Damage(4f);
				Kill_Colliders(collision);
				
				break;

			case "DragonFire":
				
				Damage(15f);
				Kill_Colliders(collision);
				
				break;
				
			};
		}


		// DO-tagged pickups are handled by clone name; whatever the name, a sound plays and the
		// object is destroyed.
		if(collision.gameObject.tag == "DO")
		{
			switch(collision.gameObject.name)
			{
			case "TH_Sword(Clone)":
				print("TH");
				// The saved Weapon level never drops: a sword sets 1 below level 2, an axe sets 2
				// below level 3, and a bow always sets 3.
				if(PlayerPrefs.GetInt("Weapon") < 2)
				{
					if(PlayerPrefs.GetInt("Weapon") < 2)
					{
						Game_Controller.Instance.Pk_Msg.SetActive(true);
						StartCoroutine(Hide_Msg());
					}

					PlayerPrefs.SetInt("WeaponPicked",1);
					Game_Controller.Instance.WC_Btn.SetActive(true);

					PlayerPrefs.SetInt("Weapon",1);
					KnifeORROD_Check = true;
				}

				break;
				
			case "Axe(Clone)":
				
				if(PlayerPrefs.GetInt("Weapon") < 3)
				{
					Game_Controller.Instance.Pk_Msg.SetActive(true);
					StartCoroutine(Hide_Msg());

					PlayerPrefs.SetInt("Weapon",2);
					Pistol_Check = true;
				}
				
				break;
				
			case "Bow(Clone)":
				Game_Controller.Instance.Pk_Msg.SetActive(true);
				StartCoroutine(Hide_Msg());

				PlayerPrefs.SetInt("Weapon",3);
				Rifle_Check = true;
				break;

			case "Key(Clone)":
				Game_Controller.Instance.Level_Complete();
				break;

			case "Money(Clone)":
	
				PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash") + 100);
				Game_Controller.Instance.Cash_Picked();

				break;

			case "HealthBox(Clone)":

				HealthValue = 100f;

				if(HealthValue > 0f)
				{
					Game_Controller.Instance.Count_Health(HealthValue);
				}

				break;
			};

			Play_Sound(PlayerSounds[6]);

			Destroy(collision.gameObject);
		}

	}

	void Kill_Colliders(Collision collision)
	{
		collision.collider.enabled = false;
		Col_Check = true;
	}

	IEnumerator Hide_Msg()
	{
		yield return new WaitForSeconds(1.5f);
		Game_Controller.Instance.Pk_Msg.SetActive(false);
	}

	void OnCollisionExit(Collision collision)
	{
		if(((collision.gameObject.name == "Sword" || collision.gameObject.name == "LargeSword") && collision.gameObject.transform.root.tag == "Enemy") || ((collision.gameObject.name == "Axe" || (collision.gameObject.name == "arrow(Clone)" && collision.gameObject.tag == "Enemy"))))
		{
			gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
			Col_Check = false;
		}
	}

	/// <summary>
	/// Health is checked before subtracting, so death needs one more hit after health reaches 0 or
	/// below. At 1 health, a 1.5 hit leaves -0.5 with no health report; the next hit runs the death
	/// branch.
	/// </summary>
	public void Damage(float D)
	{
		if(HealthValue <= 0f)
		{
			Controller_UI.SetActive(false);

			// This also cancels any pending Remove_HitEffects, Hide_Msg and press-lockout timers.
			StopAllCoroutines();
			gameObject.GetComponent<CapsuleCollider>().enabled = false;

			Play_Sound(PlayerSounds[0]);
			Player_Anim.SetTrigger("Death");
			Game_Controller.Instance.Level_GameOver();
		}
		else
		{
			Play_Sound(PlayerSounds[1]);
			Player_Anim.SetTrigger("Hit");

			HealthValue -= D;

			if(HealthValue > 0f)
			{
				Game_Controller.Instance.Count_Health(HealthValue);
			}
		}
	}

	IEnumerator Remove_HitEffects()
	{
		yield return new WaitForSeconds(1f);
		Player_Anim.SetTrigger("Go");

		Btn_PressedChk = false;
	}

	/// <summary>
	/// Enables the melee collider and plays its swing sound. Player_Controller calls
	/// Weapon_Disactive on every joystick move while no button is held.
	/// </summary>
	public void Weapon_Active()
	{
		switch(PlayerState)
		{
		case State.Unarmed:
			Sword1.GetComponent<BoxCollider>().enabled = true;
			Play_Sound(PlayerSounds[3]);
			break;
		case State.Knife_Or_Rod:
			Sword2.GetComponent<BoxCollider>().enabled = true;
			Play_Sound(PlayerSounds[2]);
			break;
		};

		Aim_Target();
	}

	public void Weapon_Disactive()
	{
		switch(PlayerState)
		{
		case State.Unarmed:
			Sword1.GetComponent<BoxCollider>().enabled = false;
			break;
		case State.Knife_Or_Rod:
			Sword2.GetComponent<BoxCollider>().enabled = false;
			break;
		};
	}

	public void Play_Sound(AudioClip S)
	{
		if(Constants.isSoundOn())
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(S);
		}
	}

	/// <summary>
	/// Revives at half health and turns back on the input UI and collider that death disabled.
	/// </summary>
	public void Return_Back_toLife()
	{
		Controller_UI.SetActive(true);

		HealthValue = 50f;

		gameObject.GetComponent<CapsuleCollider>().enabled = true;
		Player_Anim.SetTrigger("Return");
	}

}
