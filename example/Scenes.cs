// The example host's scenes, built in code with each script's fields wired as the Inspector would
// have them. Art and sound are blank placeholders; the animation events are fired as the clips
// would fire them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	// The menu's choice; the command line sets it.
	public static int Mission = 1, Level = 1;
	/// <summary>
	/// Null until Gameplay is built. Program's stick and release commands write straight to it.
	/// </summary>
	public static EasyJoystick Joystick;
	/// <summary>
	/// These lists are filled as the scene is built, only for Program.Show. Each scene builder
	/// clears them first.
	/// </summary>
	public static readonly List<Text> Texts = new List<Text>();
	public static readonly List<GameObject> Panels = new List<GameObject>();
	public static readonly List<Image> Images = new List<Image>();
	static GameObject Enemy, Thrown_Axe, Arrow, Tower_Arrow, Key;
	/// <summary>
	/// Drops also marks that the prefabs exist: Register returns early once it is set, so a second
	/// call adds nothing.
	/// </summary>
	static GameObject[] Drops;

	// Prefabs are made once, outside any scene.
	public static void Register () {
		if (Drops != null) return;
		Make_Prefabs();
		// Builders are keyed by index. Program's Engine.Load(0) runs Menu, and the LoadingBar's
		// SceneName matches the name given to 1.
		Engine.Register(0, "Menu", Menu);
		Engine.Register(1, "Gameplay", Gameplay);
	}

	static void Menu () {
		Texts.Clear();
		Panels.Clear();
		Images.Clear();
		// The mission goes into a field, while the level choice is handed over through the "Level"
		// PlayerPrefs key.
		Make("Mission_Selection").AddComponent<MissionSelectionUI>().Mission_No = Mission;
		PlayerPrefs.SetInt("Level", Level);
		LoadingBar Bar = Make("LoadingBar").AddComponent<LoadingBar>();
		// The continue button starts shown and the progress panel hidden, with its fill at 0.
		Bar.ContinueBtn = Panel("Continue_Button", Bar.gameObject, true);
		Bar.ProgressBarPanel = Panel("Progress_Panel", Bar.gameObject);
		Bar.loadingSlider = Fill("Progress_Bar", Bar.ProgressBarPanel);
		Bar.loadingSlider.fillAmount = 0;
		Bar.SceneName = "Gameplay";
	}

	static void Gameplay () {
		Texts.Clear();
		Panels.Clear();
		Images.Clear();
		// The camera comes first, so that it takes its offset before the level places the player.
		GameObject Cam = Make("Main Camera", null, 0, 8, -10);
		Cam.AddComponent<AudioSource>();
		Camera_Controller Follow = Cam.AddComponent<Camera_Controller>();

		GameObject Canvas = Make("Canvas");
		GameObject Gameplay = Panel("Gameplay", Canvas);
		GameObject Controls = Make("Controller_UI", Gameplay);
		Joystick = Make("Joy_Controller", Controls).AddComponent<EasyJoystick>();
		// The camera follows the player, who sits under the same Controller_UI the player gets as
		// its controls.
		Follow.Player = Make_Player(Controls);

		GameObject Controller = Make("Game_Controller");
		AudioSource Alarm = Controller.AddComponent<AudioSource>();
		Alarm.enabled = false;
		Game_Controller GC = Controller.AddComponent<Game_Controller>();
		// The disabled AudioSource carries the same Alarm clip that Game_Controller holds.
		GC.Alarm = Alarm.clip = new AudioClip { name = "Alarm" };
		GC.GO_Sound = new AudioClip { name = "Game_Over" };
		GC.GC_Sound = new AudioClip { name = "Level_Complete" };
		// The order is fixed: 0 Kills, starting "0"; 1 Level; 2 Health, starting "100%"; 3 Time,
		// whose Animator starts disabled.
		GC.GameUI_Texts = new[] { Label("Kills", Gameplay, "0"), Label("Level", Gameplay), Label("Health", Gameplay, "100%"), Label("Time", Gameplay) };
		GC.GameUI_Texts[3].gameObject.AddComponent<Animator>().enabled = false;
		GC.T_E = Label("Enemies", Gameplay);
		GC.GO_Msg = Label("Alarm_Message", Gameplay);
		GC.WC_Btn = Panel("WeaponChange_Button", Gameplay);
		GC.Gameplay_Panel = Gameplay;
		GC.Lvl_Completed = Panel("Level_Completed", Canvas);
		GC.T = Label("Time_Taken", GC.Lvl_Completed);
		GC.Acc = Label("Accuracy", GC.Lvl_Completed);
		GC.Lvl_Failed = Panel("Level_Failed", Canvas);
		GC.Cash_Txt = Label("Cash", GC.Lvl_Failed);
		GC.Msg_Txt = Label("Message", GC.Lvl_Failed);
		GC.Xp_Img = Fill("Xp", GC.Lvl_Failed);
		// The order is video, gold, then the plain continue.
		GC.ContinueBtns = new[] { Panel("Video_Continue_Button", GC.Lvl_Failed), Panel("Gold_Continue_Button", GC.Lvl_Failed), Panel("Continue_Button", GC.Lvl_Failed) };
		GC.Lvl_Paused = Panel("Level_Paused", Canvas);
		GC.Pk_Msg = Panel("Weapon_Picked_Message", Canvas);
		GC.Cash_Msg = Panel("Cash_Picked_Message", Canvas);
		GC.tip = Panel("In_Game_Tip", Canvas);
		GC.Cam = Cam;
		GC.Enemy = Enemy;
		GC.Drop_Objs = Drops;
		GC.Levels = Make_Levels();
		// After Game_Controller, so that its Start finds the guards the level spawned.
		GC.indicat = Make("Indicator");
		GC.indicat.AddComponent<Indicator>();
		Make_Tutorial(Canvas, Gameplay, GC);

		GameObject Sound = Make("GameController");
		Sound.AddComponent<AudioSource>().playOnAwake = false;
		SoundController Music = Sound.AddComponent<SoundController>();
		Music.InGameMusic = new AudioClip { name = "In_Game_Music" };
		Sound.AddComponent<GameController>().soundController = Music;
		Make("AllAds").AddComponent<AllAds>();
		Make("IntegrationManager").AddComponent<IntegrationManager>();
		Make("Test", null, 5, 1, -5).AddComponent<Test>();

		Make_Dog();
		Make_Dragon();
		Make_Tower();
		// The horse patrols from (0,-30) to (12,-30). Its guard position is 1.5 to the side, and
		// its Guard is the enemy prefab.
		GameObject Horse = Make_Patrol("Horse", 0, -30, 12, -30, out GameObject Horse_Eye);
		Horse_Controller Rider = Horse.GetComponent<Horse_Controller>();
		Rider.Rider = Make("Rider", Horse, 0, 1.5f, 0);
		Rider.Rider.AddComponent<Animator>();
		Rider.G_Pos = Make("Guard_Pos", Horse, 1.5f, 0, 0);
		Rider.Guard = Enemy;
		Make_Patrol("PoliceCar", 30, 30, 40, 30, out GameObject Car_Eye);
		// Only the far cones of the horse and the police car go here.
		GC.P_Cruiser = new[] { Horse_Eye, Car_Eye };

		// A patrol officer placed in the level keeps its sight cones, unlike the spawned guards.
		GameObject Officer = Object.Instantiate(Enemy, new Vector3(-15, 0, -10), Quaternion.identity);
		Officer.name = "PatrolOfficer";
		Enemy_Behaviour Patrol = Officer.GetComponent<Enemy_Behaviour>();
		Patrol.StartState = Enemy_Behaviour.Enemy_StartState.Walk2D;
		// The officer walks between its own spot and a point 6 units along -z.
		Patrol.Enemy_Destinations = new[] { Make("Patrol_Point1", null, -15, 0, -10), Make("Patrol_Point2", null, -15, 0, -16) };
	}

	// All 30 levels, both missions', share one layout and differ in their timers.
	static Game_Controller.Level_Design[] Make_Levels () {
		GameObject Level = Make("Level");
		GameObject Start = Make("Player_Start", Level);
		// The spawn order matches E_Pos below: Unarmed, Knife, Pistol, Rifle. Each walk route
		// begins at its spawn.
		GameObject[] Spawns = { Make("Spawn_Unarmed", Level, 0, 0, 8), Make("Spawn_Knife", Level, 8, 0, 8), Make("Spawn_Pistol", Level, -8, 0, 8), Make("Spawn_Rifle", Level, -8, 0, 16) };
		GameObject[] Knife_Walk = { Spawns[1], Make("Knife_Walk", Level, 8, 0, 14) };
		GameObject[] Rifle_Walk = { Spawns[3], Make("Rifle_Walk", Level, -14, 0, 16) };
		// There is one key for the shared layout, 40 units ahead of the start.
		Object.Instantiate(Key, new Vector3(0, 0, 40), Quaternion.identity);
		Game_Controller.Level_Design[] Levels = new Game_Controller.Level_Design[30];
		for (int i = 0; i < 30; i++) {
			// Timers repeat every 15 levels: Level 1 and Level 16 get 100, and Level 15 (i = 14)
			// gets 100 + 140 = 240, as does Level 30.
			Levels[i] = new Game_Controller.Level_Design {
				Level_name = "Level " + (i + 1), PlayerStartPosition = Start, E_NotAlert = 1, EnemyPostions = Spawns,
				CCTVS = new GameObject[0], Timer = 100 + 10 * (i % 15),
				E_Pos = new[] { Point("Unarmed", null), Point("Knife", Knife_Walk), Point("Pistol", null), Point("Rifle", Rifle_Walk) }
			};
		}
		return Levels;
	}

	static Game_Controller.Enemy_Move_Points Point (string Attack, GameObject[] Walk) {
		// Walk is true only when a route is given. A null route becomes an empty array, never
		// null.
		return new Game_Controller.Enemy_Move_Points { AttackType = Attack, Walk = Walk != null, Move_Pos = Walk ?? new GameObject[0] };
	}

	static void Make_Tutorial (GameObject Canvas, GameObject Gameplay, Game_Controller GC) {
		Tutorial Tutorial = Canvas.AddComponent<Tutorial>();
		Tutorial.Gameplay = Gameplay;
		Tutorial.gameController = GC;
		Tutorial.Tutorial_Panel = Panel("Tutorial_Panel", Canvas, true);
		Tutorial.Tip = Panel("Tips_Panel", Canvas);
		Tips Tips = Make("Tips", Tutorial.Tip).AddComponent<Tips>();
		Tips.Gameplay = Gameplay;
		Tips.gameController = GC;
		GameObject Fader = Make("Fader", Canvas);
		Fader.AddComponent<Animator>();
		// The message lies inside the tip, so hiding the tip hides it too.
		GameObject Tip = Panel("Tutorial_Tip", Canvas), Message = Panel("Tutorial_Message", Tip);
		GameObject[] Steps = new GameObject[6];
		// Only Panel1 starts active. Each of the first five steps links to the next, so Panel6
		// ends the chain and has no Tutorial_Controller.
		for (int i = 0; i < 6; i++) Steps[i] = Panel("Panel" + (i + 1), Tutorial.Tutorial_Panel, i == 0);
		for (int i = 0; i < 5; i++) {
			Tutorial_Controller Step = Steps[i].AddComponent<Tutorial_Controller>();
			Step.ThisCam = Steps[i];
			Step.NextCam = Steps[i + 1];
			Step.Fader = Fader;
			Step.Tip = Tip;
			Step.Message = Message;
			Step.Canvas = Canvas;
		}
	}

	static GameObject Make_Player (GameObject Controls) {
		GameObject P = Make("Player", null, 0, 0, -2);
		P.tag = "Player";
		Player_BehaviourController B = P.AddComponent<Player_BehaviourController>();
		P.AddComponent<Player_Controller>();
		Animator A = P.AddComponent<Animator>();
		// Each pair is a time in seconds and the method called then. Punch and Rod_Knife_Attack
		// share one array.
		A.events["Punch"] = A.events["Rod_Knife_Attack"] = Events(0.15f, "Weapon_Active", 0.45f, "Weapon_Disactive");
		A.events["PistolShoot"] = Events(0.1f, "StartThrow", 0.4f, "EndThrow");
		A.events["RifleShoot"] = Events(0.1f, "StartThrow", 0.5f, "EndThrow");
		P.AddComponent<AudioSource>();
		P.AddComponent<CapsuleCollider>().radius = 0.4f;
		P.AddComponent<NavMeshAgent>().enabled = false;
		// Only the small sword starts shown. Its collider, like every weapon's, starts off.
		B.Sword1 = Weapon("Sword", P, 0.8f, 0.6f, true);
		B.Sword2 = Weapon("LargeSword", P, 1.1f, 1, false);
		B.Shield = Make("Shield", P, Active: false);
		// Fields keep their names: Pistol holds the held axe, Weapons the bow, and Bullet_FirePos
		// the spot the thrown axe leaves from.
		B.Pistol = Make("Held_Axe", P, Active: false);
		B.Weapons = new[] { Make("Bow", P, Active: false) };
		B.Arrow = Make("Nocked_Arrow", P, Active: false);
		B.Bullet_FirePos = Make("Axe_Pos", P, 0, 0.5f, 1.2f);
		// Turned -90 degrees about x, so that local down, the way arrows fly, lines up with the
		// owner's forward.
		B.Arrow_Pos = Aim_Down(Make("Arrow_Pos", P, 0, 0.5f, 1.2f));
		B.Axe = Thrown_Axe;
		B.Arrowtofire = Arrow;
		B.BloodEffect = Blood(P);
		B.Controller_UI = Controls;
		// Seven clips, named Player_Sound_0 to Player_Sound_6.
		B.PlayerSounds = Assets<AudioClip>("Player_Sound", 7);
		return P;
	}

	static void Make_Prefabs () {
		string[] Names = { "TH_Sword", "Axe", "Bow", "Money", "HealthBox" };
		Drops = new GameObject[5];
		// Drops keeps this order: TH_Sword, Axe, Bow, Money, HealthBox. All of them are tagged DO.
		for (int i = 0; i < 5; i++) Drops[i] = Pickup(Names[i]);
		Key = Pickup("Key");

		// The axe flies; its blade spins and hits.
		Thrown_Axe = Make("Thrown_Axe");
		Thrown_Axe.AddComponent<AudioSource>().clip = new AudioClip { name = "Axe_Whoosh" };
		Thrown_Axe.AddComponent<Axe_Move>();
		// The root moves; the child blade carries the collider and the hit script.
		GameObject Blade = Make("Axe", Thrown_Axe);
		Blade.AddComponent<Axe_Thrown>();
		Box(Blade, 0.4f, 0.4f, 0.4f);

		// Arrows fly along their local down.
		Arrow = Make("arrow");
		// The player's and guards' arrow is the shaft itself, while the tower's arrow carries the
		// shaft as a turned child.
		Shaft(Arrow);
		Tower_Arrow = Make("Tower_Arrow");
		Tower_Arrow.AddComponent<AudioSource>().clip = new AudioClip { name = "Tower_Arrow_Whoosh" };
		Tower_Arrow.AddComponent<Tower_arrow>();
		Shaft(Aim_Down(Make("arrow", Tower_Arrow)));

		Enemy = Make("Enemy");
		Enemy.tag = "Enemy";
		Enemy_Behaviour B = Enemy.AddComponent<Enemy_Behaviour>();
		B.Enemy_CurrentState = EnemyCommonBehaviour.Enemy_Behavior.Idle;
		Animator A = Enemy.AddComponent<Animator>();
		A.events["Punch"] = Events(0.3f, "Weapon_Active", 0.8f, "Weapon_Disactive");
		A.events["BatAttack"] = Events(0.2f, "Weapon_Active", 0.6f, "Weapon_Disactive");
		A.events["PistolFire"] = Events(0.3f, "StartThrow", 0.7f, "EndThrow");
		A.events["RifleFire"] = Events(0.3f, "StartThrow", 1, "EndThrow");
		Enemy.AddComponent<NavMeshAgent>();
		Enemy.AddComponent<AudioSource>();
		// A 2-high box raised 0.5, so it spans -0.5 to 1.5 in height.
		Box(Enemy, 0.8f, 2, 0.8f).center = new Vector3(0, 0.5f, 0);
		Enemy.AddComponent<MapMarker>();
		// Enemy_E is the Eyes holder at height 1, the parent of both cones, which sweeps with
		// Enemy_Eyes.
		B.Enemy_E = Make_Eyes(Enemy, "Untagged", true, 1)[0].transform.parent.gameObject;
		B.Sword1 = Weapon("Sword", Enemy, 1, 0.8f, false);
		B.Sword2 = Weapon("LargeSword", Enemy, 1.4f, 1.2f, false);
		B.Sheild = Make("Shield", Enemy, Active: false);
		B.Axe = Make("Held_Axe", Enemy, Active: false);
		B.Bow = Make("Bow", Enemy, Active: false);
		B.Arrow = Make("Nocked_Arrow", Enemy, Active: false);
		// The field named Rifle holds the quiver.
		B.Rifle = new[] { Make("Quiver", Enemy, Active: false) };
		B.AxePos = Make("Axe_Pos", Enemy, 0, 0.5f, 1.2f);
		B.Arrow_Pos = Aim_Down(Make("Arrow_Pos", Enemy, 0, 0.5f, 1.2f));
		B.AxetoThrow = Thrown_Axe;
		B.ArrowtoThrow = Arrow;
		B.BloodEffect = Blood(Enemy);
		B.Canvas = Make("Life_Canvas", Enemy);
		B.LifeBar = Make("Life_Bar", B.Canvas).AddComponent<Image>();
		B.NinjaHead = Make("Head", Enemy);
		B.NinjaHead.AddComponent<MeshRenderer>();
		B.Ninja_Body = Make("Body", Enemy);
		// Two materials, one per texture set. Head, shirt and pant each have three textures, named
		// Head_0 to Head_2 and so on.
		B.Ninja_Body.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(), new Material() };
		B.NinjaHeadT = Assets<Texture>("Head", 3);
		B.NinjaShirtT = Assets<Texture>("Shirt", 3);
		B.NinjaPantT = Assets<Texture>("Pant", 3);
		B.EnemySounds = Assets<AudioClip>("Enemy_Sound", 10);
		B.Map_Marker = new Sprite { name = "PatrolOfficer_Icon" };
	}

	static void Make_Dog () {
		GameObject Dog = Make("Dog", null, 30, 0, 0);
		Dog.tag = "Dog";
		Dog.AddComponent<Animation>();
		Dog.AddComponent<NavMeshAgent>();
		Dog.AddComponent<AudioSource>();
		Box(Dog, 0.6f, 1, 2.4f);
		DogBehaviour D = Dog.AddComponent<DogBehaviour>();
		D.SB = DogBehaviour.StartBehviour.Walking;
		// The dog walks between (30,0,6) and its start point (30,0,0).
		D.Des = new[] { Make("Dog_Point1", null, 30, 0, 6), Make("Dog_Point2", null, 30, 0, 0) };
		// The jaw's collider starts off. The name is kept exactly as written.
		D.Jaw = Box(Make("STANDARD_WOLF_ Head", Dog, 0, 0, 1.5f), 0.5f, 0.5f, 1, On: false);
		D.BloodEffect = Blood(Dog);
		D.DogSounds = Assets<AudioClip>("Dog_Sound", 4);
	}

	static void Make_Dragon () {
		GameObject Dragon = Make("Dragon", null, -30, 3, -3);
		// Fire goes on 1 second into fly_breath and off at 4.5 seconds.
		Dragon.AddComponent<Animation>().events["fly_breath"] = Events(1, "Active_Fire", 4.5f, "De_ActiveFire");
		Dragon.AddComponent<AudioSource>();
		Dragon.AddComponent<MapMarker>();
		hoMove Path = Dragon.AddComponent<hoMove>();
		// The path is a 6 by 6 square at height 3 that starts at the dragon's own spot, which
		// StartPos also points to.
		Path.Waypoints = new[] { Make("Dragon_Path1", null, -30, 3, -3), Make("Dragon_Path2", null, -24, 3, -3), Make("Dragon_Path3", null, -24, 3, 3), Make("Dragon_Path4", null, -30, 3, 3) };
		Dragon_Behavior D = Dragon.AddComponent<Dragon_Behavior>();
		D.StartPos = Path.Waypoints[0];
		D.Fire = Make("Fire", Dragon, 0, 0, 1, false);
		D.Fire.AddComponent<ParticleSystem>();
		// The flame sphere sits 7 ahead of Fire, which is 1 ahead of the dragon. It has a radius
		// of 2.5 and starts disabled.
		D.Fire_Collider = Make("DragonFire", D.Fire, 0, 0, 7);
		SphereCollider Flame = D.Fire_Collider.AddComponent<SphereCollider>();
		Flame.radius = 2.5f;
		Flame.enabled = false;
		D.H_Icon = Assets<Sprite>("Dragon_Icon", 2);
		D.DragonSounds = Assets<AudioClip>("Dragon_Sound", 3);
	}

	// The tower sweeps about its local z, so its cones lie on that axis.
	static void Make_Tower () {
		GameObject Tower = Make("Watch_Tower", null, 25, 1, -25);
		Tower.AddComponent<AudioSource>();
		Tower.AddComponent<MapMarker>();
		Watch_Tower W = Tower.AddComponent<Watch_Tower>();
		W.AlertEye = Make("Alert_Eye", Tower, Active: false);
		W.AlertEye.AddComponent<Animator>();
		// Both fields point to one object, 1 unit ahead.
		W.Archer_Aim = W.Ar_Pos = Make("Archer_Aim", Tower, 0, 0, 1);
		W.Arrow = Tower_Arrow;
		W.C_Icon = Assets<Sprite>("Tower_Icon", 2);
		W.Tower_AlertSound = new AudioClip { name = "Tower_Alert" };
		// The tower's cones are at height 0 with no sweep script, tagged Cam, and all share the
		// alert eye.
		foreach (Enemy_FrontView Cone in Make_Eyes(Tower, "Cam", false, 0)) Cone.AlertEye = W.AlertEye;
	}

	static GameObject Make_Patrol (string Name, float X, float Z, float X2, float Z2, out GameObject Far_Eye) {
		GameObject G = Make(Name, null, X, 0, Z);
		G.AddComponent<Animation>();
		G.AddComponent<NavMeshAgent>().enabled = false;
		G.AddComponent<AudioSource>();
		G.AddComponent<MapMarker>();
		// The first waypoint is the spawn spot itself, so the patrol starts on its path.
		G.AddComponent<hoMove>().Waypoints = new[] { Make(Name + "_Path1", null, X, 0, Z), Make(Name + "_Path2", null, X2, 0, Z2) };
		Horse_Controller H = G.AddComponent<Horse_Controller>();
		Enemy_FrontView[] Cones = Make_Eyes(G, "Untagged", true, 1);
		H.Eyes = Cones[0].transform.parent.gameObject;
		Far_Eye = Cones[1].gameObject;
		H.Alert_Eyes = Make("Alert_Eyes", G, Active: false);
		H.C_Icon = Assets<Sprite>(Name + "_Icon", 2);
		H.HorseSounds = Assets<AudioClip>(Name + "_Sound", 4);
		return G;
	}

	// Eyes with their two sight cones; the Cam tag makes them a watch tower's.
	static Enemy_FrontView[] Make_Eyes (GameObject Owner, string Tag, bool Sweep, float Height) {
		GameObject Eyes = Make("Eyes", Owner, 0, Height, 0);
		if (Sweep) Eyes.AddComponent<Enemy_Eyes>();
		// Both cones are 2-high triggers. The close one spans 1 to 4 ahead and the far one 3.5 to
		// 8.5, so they overlap, and each holds the other.
		Enemy_FrontView Close = Cone("CloseCollision", Eyes, 2.5f, 3, Tag), Far = Cone("FarCollision", Eyes, 6, 5, Tag);
		Close.Other_Eye = Far.gameObject;
		Far.Other_Eye = Close.gameObject;
		return new[] { Close, Far };
	}

	static Enemy_FrontView Cone (string Name, GameObject Eyes, float Z, float Size, string Tag) {
		GameObject C = Make(Name, Eyes, 0, 0, Z);
		C.tag = Tag;
		C.AddComponent<SpriteRenderer>();
		Box(C, Size, 2, Size, true);
		return C.AddComponent<Enemy_FrontView>();
	}

	static GameObject Make (string Name, GameObject Parent = null, float X = 0, float Y = 0, float Z = 0, bool Active = true) {
		GameObject G = new GameObject(Name);
		if (Parent != null) G.transform.parent = Parent.transform;
		// The position is set after parenting, so X, Y, Z are relative to the parent. Active is
		// applied last.
		G.transform.localPosition = new Vector3(X, Y, Z);
		G.SetActive(Active);
		return G;
	}

	static GameObject Panel (string Name, GameObject Parent, bool Active = false) {
		// Panels start hidden unless asked, and are listed for Show.
		GameObject P = Make(Name, Parent, Active: Active);
		Panels.Add(P);
		return P;
	}

	static Text Label (string Name, GameObject Parent, string Value = "") {
		Text T = Make(Name, Parent).AddComponent<Text>();
		T.text = Value;
		Texts.Add(T);
		return T;
	}

	static Image Fill (string Name, GameObject Parent) {
		Image I = Make(Name, Parent).AddComponent<Image>();
		Images.Add(I);
		return I;
	}

	static GameObject Pickup (string Name) {
		GameObject P = Make(Name);
		P.tag = "DO";
		// A solid 1-unit box, not a trigger.
		Box(P, 1, 1, 1);
		return P;
	}

	static void Shaft (GameObject A) {
		A.AddComponent<AudioSource>().clip = new AudioClip { name = "Arrow_Whoosh" };
		// The arrow's collider starts off.
		Box(A, 0.3f, 0.3f, 0.3f, On: false);
		A.AddComponent<Arroq_Move>();
	}

	static GameObject Weapon (string Name, GameObject Owner, float Z, float Length, bool Active) {
		// Weapons are held 0.5 up and Z ahead, with their colliders off.
		GameObject W = Make(Name, Owner, 0, 0.5f, Z, Active);
		Box(W, 0.5f, 0.5f, Length, On: false);
		return W;
	}

	static GameObject Blood (GameObject Owner) {
		GameObject B = Make("Blood", Owner);
		B.AddComponent<ParticleSystem>();
		return B;
	}

	static GameObject Aim_Down (GameObject G) {
		G.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		return G;
	}

	static BoxCollider Box (GameObject G, float X, float Y, float Z, bool Trigger = false, bool On = true) {
		BoxCollider B = G.AddComponent<BoxCollider>();
		B.size = new Vector3(X, Y, Z);
		B.isTrigger = Trigger;
		B.enabled = On;
		return B;
	}

	static (float, string)[] Events (float Start, string Begin, float End, string Finish) {
		return new[] { (Start, Begin), (End, Finish) };
	}

	static T[] Assets<T> (string Name, int Count) where T : Object, new() {
		T[] A = new T[Count];
		// Makes Count fresh objects named Name_0 to Name_(Count-1).
		for (int i = 0; i < Count; i++) A[i] = new T { name = Name + "_" + i };
		return A;
	}
}
