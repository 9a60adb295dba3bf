using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as a player would. The engine's state is static, so the tests run one
// at a time, each loading its level afresh with PlayerPrefs cleared.
static class Play {
	public static Game_Controller GC => Object.FindObjectOfType<Game_Controller>();
	public static Player_BehaviourController P => Object.FindObjectOfType<Player_BehaviourController>();
	public static Enemy_Behaviour[] Guards => GameObject.FindGameObjectsWithTag("Enemy").Select(E => E.GetComponent<Enemy_Behaviour>())
		.Where(E => E != null && E.name != "PatrolOfficer").ToArray();

	// The menu with this mission and saved level, then the level, for a returning player.
	public static void Level (string Prefs = "", int Mission = 1, int Level = 1, System.Action Setup = null) {
		Scenes.Register();
		Time.timeScale = 1;
		Advertisement.isSupported = true;
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Tutorial_Shown", 1);
		foreach (string[] Pref in Prefs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(S => S.Split('=')))
			PlayerPrefs.SetInt(Pref[0], int.Parse(Pref[1]));
		Scenes.Mission = Mission;
		Scenes.Level = Level;
		Engine.Load(0);
		Engine.Load(1);
		Setup?.Invoke();
		Run(0.1f);
	}

	public static void Run (float Seconds) => Engine.Run(Seconds);
	public static void Stick (float X, float Y) => Scenes.Joystick.StickValue = new Vector2(X, Y);
	public static void Tap (string Name, string Method) => GameObject.Find(Name).SendMessage(Method);
	public static bool Shown (string Name) => GameObject.Find(Name) != null;
	public static T Find<T> (string Name) where T : class => GameObject.Find(Name).GetComponent<T>();
	public static string Hud (int Text) => GC.GameUI_Texts[Text].text;
	public static void Put (Component C, float X, float Z) => C.transform.position = new Vector3(X, C.transform.position.y, Z);
	public static GameObject Drop (int Drop) => Object.Instantiate(GC.Drop_Objs[Drop], P.transform.position, Quaternion.identity);

	public static void Press (string Button) {
		P.PlayerBehaviour_OnBtn(Button);
		Run(0.5f);
		P.PlayerBehaviour_OnBtnReleased();
		Run(0.1f);
	}
}
