/*
 * Runs one level of the scene. Start picks an entry from Levels using the saved "Level" value and
 * the mission number, places the player, and spawns and configures one enemy per enemy position.
 * Update counts the timer down, alerts every enemy once under 20 seconds remain, and calls
 * Level_GameOver when time runs out. Enemy_Count is called for each defeated enemy; it drops an
 * item and updates the kill text. Completing, failing and pausing each hide the gameplay panel and
 * freeze time with Time.timeScale = 0, and the button handlers set it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;


public class Game_Controller : MonoBehaviour {

	public static Game_Controller Instance;
	public int LevelNo;
	[HideInInspector]
	public GameObject Player;
	public Level_Design[] Levels;
	public GameObject[] Drop_Objs;
	public GameObject[] P_Cruiser;
	public GameObject[] ContinueBtns;
	public Text[] GameUI_Texts;
	public Text Acc;
	public Text T;
	public Text GO_Msg;
	public Text T_E;
	public Text Cash_Txt;
	public Text Msg_Txt;
	float TotalTime;
	bool Time_Chk;
	bool Alarm_Chk;
	bool OneTime;
	public GameObject Enemy;
	public GameObject Lvl_Completed;
	public GameObject Lvl_Failed;
	public GameObject Lvl_Paused;
	public GameObject Gameplay_Panel;
	public GameObject Cam;
	public GameObject Pk_Msg;
	public GameObject Medkit;
	public GameObject indicat;
	public GameObject WC_Btn;
	public GameObject Cash_Msg;
	int EnemyKilled;
	public GameObject[] All_Enemies;
	public Image Xp_Img;
	public AudioClip GamePlayMusic;
	public AudioClip Alarm;
	public AudioClip GO_Sound;
	public AudioClip GC_Sound;
	public GameObject tip;

	void Start () 
	{
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        AllAds.instance.HideBanner();
        // Instance is assigned only when it is empty; other scripts reach this controller through
        // it.
        if (Instance == null) {
			Instance = this;

		}
        Singleton<GameController>.Instance.soundController.StopMusic();
        Singleton<GameController>.Instance.soundController.PlayInGameMusic();
        Player = GameObject.Find ("Player");
		// Saved "Level" is 1-based, and mission 2 levels sit after the first 15 entries of Levels.
		// For example, saved Level 3 gives index 3-1+15 = 17 in mission 2, or index 2 otherwise.
		if(MissionSelectionUI.instance.Mission_No == 2)
		{
			LevelNo = PlayerPrefs.GetInt ("Level") - 1 + 15;
		}
		else
		{
			LevelNo = PlayerPrefs.GetInt ("Level") - 1;
		}

		// GameUI_Texts slots used here: 0 is kills, 1 is level number, 2 is health and 3 is the
		// timer.
		GameUI_Texts[1].text = (LevelNo+1).ToString();
		Player.transform.position = Levels [LevelNo].PlayerStartPosition.transform.position;
		TotalTime = Levels [LevelNo].Timer;
		T_E.text = Levels [LevelNo].EnemyPostions.Length.ToString ();
		// E_Pos is indexed with the same i as EnemyPostions, so it must be at least as long.
		for (int i = 0; i <= Levels [LevelNo].EnemyPostions.Length - 1; i++) {
		
			//Instantiating and Implementing Enemy_Ai
			GameObject E = Instantiate (Enemy, Levels [LevelNo].EnemyPostions [i].transform.position, Quaternion.identity) as GameObject;
			E.GetComponent<Enemy_Behaviour> ().Enemy_E.SetActive (false);
			// An AttackType string matching none of these cases leaves EnemyType at the prefab's
			// value; the AT enum is not consulted.
			switch (Levels [LevelNo].E_Pos [i].AttackType) {
			case "Unarmed":
				E.GetComponent<Enemy_Behaviour> ().EnemyType = EnemyCommonBehaviour.State.Unarmed;
				break;
			case "Knife":
				E.GetComponent<Enemy_Behaviour> ().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
				break;
			case "Pistol":
				E.GetComponent<Enemy_Behaviour> ().EnemyType = EnemyCommonBehaviour.State.Pistol;
				break;
			case "Rifle":
				E.GetComponent<Enemy_Behaviour> ().EnemyType = EnemyCommonBehaviour.State.Rifle;
				break;
			}
			// Walking enemies get their own array holding the Move_Pos references as destinations;
			// idle enemies get no destinations.
			bool walk = Levels [LevelNo].E_Pos [i].Walk;
			if (walk == false) {
				E.GetComponent<Enemy_Behaviour> ().StartState = Enemy_Behaviour.Enemy_StartState.Idle;
			} else {
				if (walk == true) {
					E.GetComponent<Enemy_Behaviour> ().StartState = Enemy_Behaviour.Enemy_StartState.Walk2D;
					E.GetComponent<Enemy_Behaviour> ().Enemy_Destinations = new GameObject[Levels [LevelNo].E_Pos [i].Move_Pos.Length];
					for (int j = 0; j <= Levels [LevelNo].E_Pos [i].Move_Pos.Length - 1; j++) {
						E.GetComponent<Enemy_Behaviour> ().Enemy_Destinations [j] = Levels [LevelNo].E_Pos [i].Move_Pos [j];
					}
				}
			}
			// The first E_NotAlert enemies in order are flagged; with E_NotAlert = 2, enemies 0
			// and 1 get First_Enemy.
			if(	i < Levels [LevelNo].E_NotAlert)
			{
				E.GetComponent<Enemy_Behaviour>().First_Enemy = true;
			}

		}

		if (Constants.isMusicOn()) {
			SoundController.instance.PlayInGameMusic ();
		}
		// The weapon-change button appears only once saved "WeaponPicked" is at least 1.
		if(PlayerPrefs.GetInt("WeaponPicked",0) >= 1)
		{
			WC_Btn.SetActive(true);
		}
	}

	/// <summary>
	/// Every P_Cruiser element must carry an Enemy_FrontView, or GetComponent returns null and the
	/// call fails.
	/// </summary>
	public void Alert_AllCrusiers()
	{
		for(int j = 0 ; j <= P_Cruiser.Length - 1 ; j++)
		{
			P_Cruiser[j].GetComponent<Enemy_FrontView>().Kill_Colliders();
		}
	}
		
	/// <summary>
	/// With N enemies, the first N-1 kills drop an attack-dependent item and the kill that reaches
	/// N drops cash. For N = 3: EnemyKilled 0 and 1 pass the 2 &gt; EnemyKilled test, and 2 takes
	/// the cash branch. Both branches remove the enemy from the Indicator and destroy it 1.5
	/// seconds later.
	/// </summary>
	public void Enemy_Count(GameObject E)
	{
		Enemy_Behaviour enemyComponent = E.GetComponent<Enemy_Behaviour> ();
		if (Levels [LevelNo].EnemyPostions.Length - 1 > EnemyKilled) {
			EnemyKilled += 1;
			indicat.GetComponent<Indicator> ().Enemies.Remove (E);
			StartCoroutine (Destroy_E (E));
			// Drop_Objs layout: 0 bat, 1 pistol, 2 rifle, 3 cash. Index 4 replaces the weapon once
			// saved "Weapon" reaches 1, 2 or 3 for bat, pistol or rifle respectively, and is
			// always used for Punch.
			switch (enemyComponent.Enemy_Attack) {
			case "Punch":
				GameObject punch = Instantiate (Drop_Objs [4], E.transform.position, Quaternion.identity) as GameObject;
				punch.transform.position += new Vector3 (0, 1, 0);
				break;
			case "BatAttack":
				{
					if (PlayerPrefs.GetInt ("Weapon") >= 1) {
						GameObject pickableBat = Instantiate (Drop_Objs [4], E.transform.position, Quaternion.identity) as GameObject;
						pickableBat.transform.position += new Vector3 (0, 1, 0);
					} else {
						GameObject bat = Instantiate (Drop_Objs [0], E.transform.position, Quaternion.identity) as GameObject;
						bat.transform.rotation = Quaternion.Euler (-90, 0, 0);
						bat.transform.position += new Vector3 (0, 1, 0);
					}

					break;
				}
			case "PistolFire":
				{
					if (PlayerPrefs.GetInt ("Weapon") >= 2) {
						GameObject pickablePistol = Instantiate (Drop_Objs [4], E.transform.position, Quaternion.identity) as GameObject;
						pickablePistol.transform.position += new Vector3 (0, 1, 0);
					} else {
						// The rotation passed to Instantiate is overwritten on the next line.
						GameObject pistol = Instantiate (Drop_Objs [1], E.transform.position, Quaternion.Euler (0, 0, 90)) as GameObject;
						pistol.transform.rotation = Quaternion.Euler (90, 0, 0);
						pistol.transform.position += new Vector3 (0, 1, 0);
					}
					break;
				}
			case "RifleFire":
				{
					if (PlayerPrefs.GetInt ("Weapon") >= 3) {
						GameObject pickableRifle = Instantiate (Drop_Objs [4], E.transform.position, Quaternion.identity) as GameObject;
						pickableRifle.transform.position += new Vector3 (0, 1, 0);
					} else {
						GameObject rifle = Instantiate (Drop_Objs [2], E.transform.position, Quaternion.identity) as GameObject;
						rifle.transform.rotation = Quaternion.Euler (0, 0, 90);
						rifle.transform.position += new Vector3 (0, 1, 0);
					}
					break;
				}
			}
		} else {
			GameObject Cash = Instantiate (Drop_Objs [3], E.transform.position, Quaternion.identity) as GameObject;
			Cash.transform.position += new Vector3 (0, 1, 0);
			EnemyKilled += 1;
			StartCoroutine (Destroy_E (E));
			indicat.GetComponent<Indicator> ().Enemies.Remove (E);
		}
		Count_EnemyKilled ();
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so while timeScale is 0 the destroy waits until time
	/// resumes.
	/// </summary>
	IEnumerator Destroy_E(GameObject En)
	{
		yield return new WaitForSeconds (1.5f);
		Destroy (En);
	}

	void Update () 
	{
		
			// deltaTime is 0 while timeScale is 0, so pausing and the end panels stop the
			// countdown. The int cast truncates toward zero, so -0.5 still shows "0 Secs"; game
			// over fires only once TotalTime reaches -1.
			TotalTime -= Time.deltaTime;

			// if 20secs remaining , Call Alarm Voice 

			if ((int)TotalTime >= 0) 
			{	
				GameUI_Texts [3].text = ((int)TotalTime).ToString () + " Secs";

				// Alarm_Chk makes this block run once per scene. Continue does not clear it, so
				// enemies are not alerted again after the timer is refilled.
				if ((int)TotalTime < 20 && Alarm_Chk == false) 
				{	

					if (GameObject.FindGameObjectWithTag ("Enemy") != null) 
					{
						All_Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
						for (int i = 0; i <= All_Enemies.Length - 1; i++) {
							All_Enemies[i].SendMessage("Alert");
						}


					}

					GameUI_Texts [3].GetComponent<Animator> ().enabled = true;
					GO_Msg.text= "There is no place to Run!,All NINJAS are Alert,now";
					if (Constants.isSoundOn()) {
						// This AudioSource is switched off again by Level_Complete, Level_GameOver
						// and Continue.
						gameObject.GetComponent<AudioSource> ().enabled = true;
					}
					Alarm_Chk=true;
				}

			}
			else if (Time_Chk == false) {
				// Time_Chk keeps Level_GameOver to one call until Continue clears it.
				Level_GameOver ();
				Time_Chk = true;
			}
	}

	public void Count_EnemyKilled()
	{
		GameUI_Texts [0].text = EnemyKilled.ToString ();
	}

	public void Count_Health(float Life)
	{
		GameUI_Texts [2].text = Life.ToString () + "%";
	}

	// Called when player reached destination

	public void Level_Complete()
	{
		// The camera switches mode and player input is released before the end panel appears two
		// seconds later.
		Cam.SendMessage ("ChangeMode");
		Gameplay_Panel.SetActive (false);
		Player.GetComponent<Player_BehaviourController> ().PlayerBehaviour_OnBtnReleased ();
		StartCoroutine (Call_Lvl_Cpanel ());
		gameObject.GetComponent<AudioSource> ().enabled = false;
		IntegrationManager.Instance.LogEvent ("Level " + (LevelNo + 1).ToString () + " Completed");
		// LevelNo 14 is the fifteenth level. On its first completion, guarded by "Once", mission 2
		// is recorded as unlocked.
		if (LevelNo == 14 && PlayerPrefs.GetInt ("Once", 0) == 0) {
			PlayerPrefs.SetString ("unlockedMissions", "2_1");
			PlayerPrefs.SetInt ("Once", 1);
		}
		if (Constants.isSoundOn ()) {
			gameObject.GetComponent<AudioSource> ().enabled = false;
			Cam.GetComponent<AudioSource> ().PlayOneShot (GC_Sound);
		}

	}

	IEnumerator Call_Lvl_Cpanel()
	{
        
        yield return new WaitForSeconds (2f);
		// Time taken is Timer minus what remains, truncated. For example, Timer 120 and TotalTime
		// 45.7 give 74. The countdown keeps running during the 2-second wait, so that delay is
		// included.
		T.text = ((int)(Levels [LevelNo].Timer - TotalTime)).ToString () + " Secs";
		// Range with int bounds excludes the maximum, so the shown accuracy is 70 to 89.
		Acc.text = UnityEngine.Random.Range (70, 90).ToString () + "%";
		Lvl_Completed.SetActive (true);
		Singleton<GameController>.Instance.UnlockNextStage ();
		if (LevelNo == 14) {

			PlayerPrefs.SetString("unlockedMissions","2_1");

				}
		// Frozen until a button handler sets timeScale back to 1.
		Time.timeScale = 0;	
	}
		// Called to Pause Game

	public void Level_Paused()
	{
		
		Gameplay_Panel.SetActive (false);
		Lvl_Paused.SetActive (true);
		Time.timeScale = 0;	
		IntegrationManager.Instance.LogEvent ("Level " + (LevelNo + 1).ToString () + " Paused");
		IntegrationManager.Instance.OnPauseAds(3);
	}

	// Called when Time Over

	public void Level_GameOver()
	{
		Cam.SendMessage ("ChangeMode");
		Gameplay_Panel.SetActive (false);
		Player.GetComponent<Player_BehaviourController> ().PlayerBehaviour_OnBtnReleased ();
		StartCoroutine (Call_Lvl_Gpanel ());
		IntegrationManager.Instance.LogEvent ("Level " + (LevelNo + 1).ToString () + " Failed");
		// Cash and Xp come from saved values; fillAmount is clamped to 0..1, so Xp is read as a
		// fraction.
		Msg_Txt.text = string.Empty;
		Cash_Txt.text = PlayerPrefs.GetInt ("Cash").ToString ();
		Xp_Img.fillAmount = PlayerPrefs.GetFloat ("Xp");
		// OneTime limits the continue offer to the first failure per scene load. Later failures
		// show neither button.
		if (!OneTime) {
			// The video continue is offered when the "rewardedVideoZone" placement is ready;
			// otherwise the paid continue is offered.
			if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideoZone")) {
				ContinueBtns[0].SetActive (true);
			} 
			else 
			{
				ContinueBtns[1].SetActive (true);
			}
			OneTime = true;
		}
		if (Constants.isSoundOn()) {
			gameObject.GetComponent<AudioSource> ().enabled = false;
			Cam.GetComponent<AudioSource> ().PlayOneShot (GO_Sound);
		}
		}

	IEnumerator Call_Lvl_Gpanel()
	{
		yield return new WaitForSeconds (2f);
		Gameplay_Panel.SetActive (false);
		Lvl_Failed.SetActive (true);
		Time.timeScale = 0;	
	}

	public void ResumeBtn()
	{
		
		Gameplay_Panel.SetActive (true);
		Lvl_Paused.SetActive (false);
		Time.timeScale = 1;	

	}

	public void RestartBtn()
	{
		
		Time.timeScale = 1;	
		// Reloads the current scene, which resets all instance fields, including OneTime.
		Application.LoadLevel(Application.loadedLevel);
		IntegrationManager.Instance.LogEvent ("Level " + (LevelNo + 1).ToString () + " Restarted");
		IntegrationManager.Instance.OnReplayAds(1);
	}

	public void MenuBtn()
	{
        Time.timeScale = 1;
		Application.LoadLevel (0);
		IntegrationManager.Instance.OnHomeAds(1);
	}
		
	public void Vid_Continue_Btn()
	{
		ContinueBtns [0].SetActive (false);
		// The button is hidden and a rewarded ad is requested; only Active_Continue_btn reveals
		// the final Continue button.
		AllAds.instance.showUnityAdRewarded ();
	}

	public void Cash_Continue_Btn()
	{
		ContinueBtns [1].SetActive (false);
		// Continuing costs 500 cash; for example, 620 becomes 120. With 499 the message shows and
		// the button stays hidden, so no continue remains.
		if (PlayerPrefs.GetInt ("Cash") >= 500) {
			PlayerPrefs.SetInt ("Cash", (PlayerPrefs.GetInt ("Cash") - 500));
			Cash_Txt.text = PlayerPrefs.GetInt ("Cash").ToString ();
			Active_Continue_btn ();
		} else {
			Msg_Txt.text = "SORRY,NOT ENOUGH GOLD!";
		}
	}

	public void Active_Continue_btn()
	{
		ContinueBtns [2].SetActive (true);
		Msg_Txt.text = "PRESS CONTINUE BUTTON TO RETURN TO GAME";
	}

	/// <summary>
	/// Revives the player and unfreezes time.
	/// </summary>
	public void Continue()
	{
		ContinueBtns [2].SetActive (false);
		Player.GetComponent<Player_BehaviourController> ().Return_Back_toLife ();
		Cam.SendMessage ("ReturnMode");
		Gameplay_Panel.SetActive (true);
		Lvl_Failed.SetActive (false);
		GameUI_Texts [3].GetComponent<Animator> ().enabled = false;
		Time.timeScale = 1;
		// Remaining time is raised to at least 100 seconds: -1.2 becomes 100, while 130 stays 130.
		if (TotalTime <= 100) {
			TotalTime = 100;
		}
		// Clearing Time_Chk lets a later timeout fail the level again, but OneTime stays set, so
		// no second continue is offered.
		Time_Chk = false;
		if (Constants.isSoundOn()) {
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}

	}

	public void Cash_Picked()
	{
		Cash_Msg.SetActive (true);
		// The message hides after 1.5 seconds of scaled time.
		StartCoroutine (Stop_CashMsg ());
	}

	IEnumerator Stop_CashMsg()
	{
		yield return new WaitForSeconds (1.5f);
		Cash_Msg.SetActive (false);
	}

	public void EnableTip()
	{
		tip.SetActive (true);
		// Invoke also runs on scaled time, so a pause delays hiding the tip.
		Invoke ("DisableTip",6);
	}
	void DisableTip()
	{
		tip.SetActive (false);
	}
	/// <summary>
	/// Per-enemy setup edited in the inspector. Start matches AttackType against the strings
	/// "Unarmed", "Knife", "Pistol" and "Rifle", and uses Move_Pos only when Walk is true.
	/// </summary>
	[System.Serializable]
	public class Enemy_Move_Points
	{

		public enum AT
		{
			Unarmed,
			Knife,
			Pistol,
			Rifle
		}
		public GameObject[] Move_Pos;
		public bool Walk;

		public string AttackType;
	}
	/// <summary>
	/// One entry per level, chosen by LevelNo. EnemyPostions and E_Pos are read in parallel, Timer
	/// is the countdown in seconds, and E_NotAlert is how many leading enemies get First_Enemy.
	/// CCTVS and Level_name are not read in this class.
	/// </summary>
	[System.Serializable]
	public class Level_Design
	{
		public string Level_name;
		public GameObject PlayerStartPosition;
		public int E_NotAlert;
		public GameObject[] EnemyPostions;
		public GameObject[] CCTVS;
		public Enemy_Move_Points[] E_Pos;
		public float Timer;

	}
}
