// Stand-in for Unity's components and assets (NavMeshAgent, Animator, Animation, AudioSource,
// renderers, PlayerPrefs, Debug, UI) and for the ad service: not Unity. Nothing is drawn or heard;
// the holders keep what the scripts set, and the agent walks in a straight line over the ground.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Material : Object { public Texture mainTexture; }

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f, stoppingDistance;
		bool going;
		Vector3 target;

		public bool SetDestination(Vector3 target) {
			this.target = target;
			going = true;
			return true;
		}

		Vector3 Way => new Vector3(target.x - transform.position.x, 0, target.z - transform.position.z);
		public float remainingDistance => going ? Way.magnitude : 0;

		void Update() {
			if (!going || remainingDistance <= stoppingDistance) return;
			Vector3 way = Way;
			transform.rotation = Quaternion.LookRotation(way);
			transform.position += way.normalized * Math.Min(speed * Time.deltaTime, way.magnitude);
		}
	}

	public class Animator : Behaviour {
		// Set by the host: the (seconds, function) events that setting this bool or trigger plays.
		public Dictionary<string, (float, string)[]> events = new Dictionary<string, (float, string)[]>();
		public float speed = 1;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// Each bool as this animator last looked at it, and when the clip it last started ends.
		readonly Dictionary<string, bool> looked = new Dictionary<string, bool>();
		readonly Dictionary<string, double> playing = new Dictionary<string, double>();

		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetBool(string name, bool value) {
			bools[name] = value;
			if (!looked.ContainsKey(name)) looked[name] = false;
		}
		// Once a frame, after Update and the coroutines: a bool set since the last look starts its
		// clip, unless that clip is still playing; it lasts until its last event.
		internal void Look() {
			foreach (string name in looked.Keys.ToList()) {
				bool set = GetBool(name);
				if (set && !looked[name] && !(playing.TryGetValue(name, out double end) && Engine.time < end - 1e-6)) {
					playing[name] = Engine.time + (events.TryGetValue(name, out var list) ? list.Max(e => e.Item1) : 0);
					Engine.Fire(gameObject, events, name);
				}
				looked[name] = set;
			}
		}
		// As in Unity, GetBool reads a trigger as set; nothing here consumes it.
		public void SetTrigger(string name) {
			bools[name] = true;
			Engine.Fire(gameObject, events, name);
		}
		public void Rebind() {
			floats.Clear();
			bools.Clear();
		}
	}

	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour {
		// Set by the host: the (seconds, function) events that playing this clip sends.
		public Dictionary<string, (float, string)[]> events = new Dictionary<string, (float, string)[]>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] {
			get {
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play(string animation) {
			playing = animation;
			Engine.Fire(gameObject, events, animation);
			return true;
		}
		public void Stop(string name) {
			if (playing == name) playing = null;
		}
		public bool IsPlaying(string name) => playing == name;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		// Every clip this source has played, in order.
		public List<AudioClip> played { get; } = new List<AudioClip>();

		public void Play() {
			isPlaying = clip != null;
			if (clip != null) played.Add(clip);
		}
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
		void OnEnable() {
			if (playOnAwake) Play();
		}
	}

	public class Renderer : Component {
		public bool enabled { get => on; set => on = value; }
		public Material[] sharedMaterials = { new Material() };
		Material[] own;
		// As in Unity, each renderer gets its own copies of the materials on first use.
		public Material[] materials => own ??= sharedMaterials.Select(m => new Material { mainTexture = m.mainTexture }).ToArray();
		public Material material => materials[0];
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class ParticleSystem : Component {
		public void Play() { }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	// Kept in memory; Save writes them to the file named by PLAYERPREFS (playerprefs.txt by
	// default), which is read again at first use.
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(Path))
					foreach (string[] p in File.ReadAllLines(Path).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
						values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
				return values;
			}
		}

		public static void Save() => File.WriteAllLines(Path, Values.Select(v =>
			(v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() => Values.Clear();
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public float fillAmount = 1; }
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	// Stand-in for the ad service: no ad is shown; an ad is ready once initialized, while the
	// platform is supported, and a shown one counts as watched to the end.
	public static class Advertisement {
		static bool initialized;
		public static bool isSupported = true;

		public static void Initialize(string gameId) => initialized = true;
		public static bool IsReady(string placementId) => initialized && isSupported;
		public static void Show(string placementId, ShowOptions showOptions) =>
			showOptions.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);

		public static class Banner {
			public static void Hide() { }
		}
	}
}
