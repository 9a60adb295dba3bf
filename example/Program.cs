// The example host: it does the engine's part. It registers the scenes, loads the menu, runs the
// frames and turns typed lines into the touches and button presses a player makes.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program {
	static readonly string[] Saved = { "Level", "Weapon", "WeaponPicked", "Cash", "Xp", "unlockedMissions", "Once", "Tutorial_Shown", "ShownTip", "Sound", "Music" };
	static readonly string[] Dog_Clips = { "idleLookAround", "walk", "run", "standBite", "idleNormal", "getHit", "death" };

	public static void Main (string[] args) {
		// --mission and --level read the next argument as their number, so ++i steps past it. They
		// are set before Register and Load(0) because Scenes.Menu reads Scenes.Mission and
		// Scenes.Level when it builds the menu.
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--mission") Scenes.Mission = int.Parse(args[++i]);
			else if (args[i] == "--level") Scenes.Level = int.Parse(args[++i]);
			else if (args[i] == "--no-ads") Advertisement.isSupported = false;
		}
		Scenes.Register();
		Engine.Load(0);
		string Line;
		// Input ends at end of file or at a line that trims to "quit". Each line is split on
		// single spaces, and empty pieces are dropped, so "wait  2" still has two words.
		while ((Line = System.Console.ReadLine()) != null && Line.Trim() != "quit") {
			try {
				Command(Line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
			} catch (System.Exception e) when (e is System.IndexOutOfRangeException || e is System.FormatException || e is System.NullReferenceException) {
				Debug.Log("Can't do '" + Line + "' here: " + e.Message);
			}
		}
		// As Unity does on quit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number (string S) {
		return float.Parse(S, CultureInfo.InvariantCulture);
	}

	static void Command (string[] W) {
		if (W.Length == 0) return;
		switch (W[0]) {
		// The stick keeps this value until "release", so "stick 0 1" then "wait 2" pushes forward
		// for two seconds.
		case "stick": Scenes.Joystick.StickValue = new Vector2(Number(W[1]), Number(W[2])); break;
		case "release": Scenes.Joystick.StickValue = Vector2.zero; break;
		case "press": Player().PlayerBehaviour_OnBtn(W[1]); break;
		case "up": Player().PlayerBehaviour_OnBtnReleased(); break;
		case "tap":
			// Find sees only active objects. The method named by W[2] goes to every script on the
			// target, and a tap with no method name throws IndexOutOfRange, which Main reports.
			GameObject Target = GameObject.Find(W[1]);
			if (Target == null) Debug.Log("No active object named " + W[1]);
			else Target.SendMessage(W[2]);
			break;
		case "wait": Engine.Run(Number(W[1])); break;
		case "show": Show(); break;
		default: Debug.Log("Commands: stick X Y, release, press NAME, up, tap OBJECT METHOD, wait SECONDS, show, quit"); break;
		}
	}

	static Player_BehaviourController Player () {
		Player_BehaviourController P = Player_BehaviourController.Instance;
		// This throws on purpose, so that Main's catch reports "press" or "up" outside the
		// gameplay scene.
		if (P == null) throw new System.NullReferenceException("no player in this scene");
		return P;
	}

	static string Marker (GameObject G) {
		// Gives the name of the marker sprite, or "none" while the object has none.
		return ", map icon " + (G.GetComponent<MapMarker>().markerSprite?.name ?? "none");
	}

	static void Show () {
		foreach (Text T in Scenes.Texts) {
			if (T.gameObject.activeInHierarchy) Debug.Log(T.name + ": " + T.text);
		}
		foreach (Image I in Scenes.Images) {
			if (I.gameObject.activeInHierarchy) Debug.Log(I.name + " fill " + I.fillAmount.ToString(CultureInfo.InvariantCulture));
		}
		Debug.Log("Shown: " + string.Join(", ", Scenes.Panels.Where(P => P.activeInHierarchy).Select(P => P.name)));
		GameObject Fader = GameObject.Find("Fader");
		// Lists which of the FadeIn and FadeOut animator bools are set.
		if (Fader != null) Debug.Log("Fader: " + string.Join(", ", new[] { "FadeIn", "FadeOut" }.Where(Fader.GetComponent<Animator>().GetBool)));
		GameObject Cam = GameObject.Find("Main Camera");
		if (Cam != null) Debug.Log("Camera " + Cam.transform.position);
		Player_BehaviourController B = Player_BehaviourController.Instance;
		if (B != null) {
			// HealthValue is a private instance field, so it is read by reflection.
			object Health = typeof(Player_BehaviourController).GetField("HealthValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(B);
			// Prone is checked first, so a player who is both prone and crouched shows as prone.
			Debug.Log("Player " + B.transform.position + (B.Crawl_Check ? " prone" : B.Crouch_Check ? " crouched" : " standing") + " health " + Health + " weapon " + B.PlayerState);
		}
		foreach (GameObject Shot in GameObject.FindGameObjectsWithTag("Player")) {
			if (Shot.name != "Player") Debug.Log("Player's " + Shot.name + " " + Shot.transform.position);
		}
		foreach (GameObject E in GameObject.FindGameObjectsWithTag("Enemy")) {
			Enemy_Behaviour G = E.GetComponent<Enemy_Behaviour>();
			if (G != null) Debug.Log(E.name + " " + G.EnemyType + " " + E.transform.position + " " + G.Enemy_CurrentState + " health " + G.EnemyHealth);
		}
		foreach (GameObject D in GameObject.FindGameObjectsWithTag("Dog")) {
			// Prints the first clip in Dog_Clips order that is playing. With none playing it
			// prints nothing after the position.
			Debug.Log("Dog " + D.transform.position + " " + Dog_Clips.FirstOrDefault(D.GetComponent<Animation>().IsPlaying));
		}
		GameObject Dragon = GameObject.Find("Dragon");
		if (Dragon != null) {
			Dragon_Behavior F = Dragon.GetComponent<Dragon_Behavior>();
			// MoveAway_Chk wins over Alert_Chk when both are set.
			Debug.Log("Dragon " + Dragon.transform.position + (F.MoveAway_Chk ? " flying off" : F.Alert_Chk ? " breathing fire" : " on its path") + Marker(Dragon));
		}
		foreach (string Name in new[] { "Horse", "PoliceCar" }) {
			GameObject H = GameObject.Find(Name);
			if (H != null) Debug.Log(Name + " " + H.transform.position + (H.GetComponent<hoMove>().enabled ? " on its path" : " alerted") + Marker(H));
		}
		GameObject Test = GameObject.Find("Test");
		if (Test != null) Debug.Log("Test " + Test.transform.position + " facing " + Test.transform.forward);
		GameObject Tower = GameObject.Find("Watch_Tower");
		if (Tower != null) Debug.Log("Watch_Tower " + (Tower.GetComponent<Watch_Tower>().Alert ? "alerted" : "sweeping") + Marker(Tower));
		// Keys that were never saved are skipped. unlockedMissions is read as a string and Xp as a
		// float. Every other key is read as an int, so reading a key with another type gives that
		// getter's default.
		Debug.Log("Saved: " + string.Join(", ", Saved.Where(PlayerPrefs.HasKey).Select(K =>
			K + "=" + (K == "unlockedMissions" ? PlayerPrefs.GetString(K) : K == "Xp" ? PlayerPrefs.GetFloat(K).ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetInt(K).ToString()))));
	}
}
