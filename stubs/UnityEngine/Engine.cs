// Stand-in for the Unity engine's player loop, scenes, time and application: not Unity. The host
// (the example program and the tests) registers the scenes, loads one and runs frames through
// Engine; everything else here is what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		const float Frame_Time = 0.02f;
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly List<(double at, GameObject owner, Action act)> timers = new List<(double, GameObject, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static bool building;
		internal static int current = -1, pendingLoad = -1, frame;
		internal static double time, fixedTime;
		static AsyncOperation loading;

		// The host's entry: a scene is built by code, as the Inspector would have wired it.
		public static void Register(int index, string name, Action build) => scenes[index] = (name, build);

		// Destroys the current scene's objects and builds the scene; prefabs stay.
		public static void Load(int index) {
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			doomed.Clear();
			timers.Clear();
			Physics.contacts.Clear();
			loading = null;
			pendingLoad = -1;
			current = index;
			building = true;
			try { scenes[index].build(); } finally { building = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) Wake(g);
		}

		// Runs frames of 0.02 s for this many seconds of real time.
		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Frame_Time); i > 0; i--) Frame();
		}

		static void Frame() {
			frame++;
			Time.deltaTime = Frame_Time * Time.timeScale;
			time += Time.deltaTime;
			foreach (Behaviour b in Live())
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					Call(b, "Start", null);
				}
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-6) {
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step();
				Time.deltaTime = Frame_Time * Time.timeScale;
			}
			Each("Update");
			Resume();
			foreach (Behaviour b in Live())
				if (b is Animator a && a.isActiveAndEnabled) a.Look();
			foreach (var t in timers.Where(t => t.at <= time + 1e-6).ToList()) {
				timers.Remove(t);
				if (t.owner != null) t.act();
			}
			Each("LateUpdate");
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			if (loading != null) {
				if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
				else {
					AsyncOperation done = loading;
					Load(done.scene);
					// Progress is left at 0.9 when isDone becomes true here, whereas Unity reports
					// 1 once an operation is done.
					done.isDone = true;
				}
			}
			if (pendingLoad >= 0) Load(pendingLoad);
		}

		static List<Behaviour> Live() {
			var list = new List<Behaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components)
					if (c is Behaviour b) list.Add(b);
			return list;
		}

		static void Each(string message) {
			foreach (Behaviour b in Live())
				if (b.started && b.isActiveAndEnabled) Call(b, message, null);
		}

		internal static bool Register(GameObject g) {
			if (!building && current < 0) return false;
			objects.Add(g);
			return true;
		}

		internal static void Wake(GameObject g) {
			foreach (Component c in g.components.ToArray())
				if (!c.awoken) Wake(c);
		}

		internal static void Wake(Component c) {
			c.awoken = true;
			Call(c, "Awake", null);
			if (c.on && c is Behaviour) Call(c, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject g, bool on) {
			if (!g.inScene || building) return;
			foreach (Component c in g.components.ToArray()) {
				if (on && !c.awoken) Wake(c);
				else if (c.on && c is Behaviour) Call(c, on ? "OnEnable" : "OnDisable", null);
				if (!on && c is MonoBehaviour m) m.StopAllCoroutines();
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf) ActiveChanged(t.gameObject, on);
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is Component c) {
				Remove(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			bool active = g.activeInHierarchy;
			foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
			foreach (Component k in g.components.ToArray()) Remove(k, active);
			g.destroyed = true;
			g.transform.parent?.children.Remove(g.transform);
			objects.Remove(g);
		}

		static void Remove(Component c, bool active) {
			if (c.awoken) {
				if (active && c.on && c is Behaviour) Call(c, "OnDisable", null);
				Call(c, "OnDestroy", null);
			}
			if (c is MonoBehaviour m) m.StopAllCoroutines();
			c.destroyed = true;
		}

		// Instantiate: copies the tree, the scripts' public fields, and points references into the
		// tree at the copies.
		internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position ?? original.transform.position;
			copy.transform.rotation = rotation ?? original.transform.rotation;
			// Only public, writable fields are copied, and values that are not Objects or Object
			// arrays, such as lists, are shared with the original; Unity's Instantiate also copies
			// private serialized fields and gives the copy its own lists.
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (!f.IsInitOnly) f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			if (!building)
				foreach (Object o in map.Values.ToArray())
					if (o is GameObject g && g.activeInHierarchy) Wake(g);
			return copy;
		}

		static GameObject CopyTree(GameObject o, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localRotation = o.transform.localRotation;
			foreach (Component c in o.components)
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.on = c.on;
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform t in o.transform.children) CopyTree(t.gameObject, g.transform, map);
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object u) return map.TryGetValue(u, out Object m) ? m : u;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			return value;
		}

		internal static void After(double seconds, GameObject owner, Action act) => timers.Add((time + seconds, owner, act));

		// Animation events: each (seconds, function) of that name is sent to the object after its time.
		internal static void Fire(GameObject g, Dictionary<string, (float, string)[]> events, string name) {
			if (events.TryGetValue(name, out var list))
				foreach ((float seconds, string function) in list)
					After(seconds, g, () => g.SendMessage(function, SendMessageOptions.DontRequireReceiver));
		}

		internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator body) {
			if (!m.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
				return null;
			}
			var r = new Coroutine { body = body };
			m.routines.Add(r);
			Step(m, r);
			return r;
		}

		static void Step(MonoBehaviour m, Coroutine r) {
			try {
				if (!r.body.MoveNext()) {
					r.done = true;
					return;
				}
			} catch (Exception e) {
				r.done = true;
				Report(m, "coroutine", e);
				return;
			}
			r.frame = frame;
			// Only WaitForSeconds gets a wake time; any other yielded value resumes on the next
			// frame, whereas Unity waits for a yielded Coroutine or nested enumerator to finish.
			r.wake = r.body.Current is WaitForSeconds w ? time + w.seconds : -1;
		}

		static void Resume() {
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour m) {
						foreach (Coroutine r in m.routines.ToArray())
							if (!r.done && r.frame < frame && (r.wake < 0 || time >= r.wake - 1e-6)) Step(m, r);
						m.routines.RemoveAll(r => r.done);
					}
		}

		internal static bool Send(GameObject g, string message, object arg) {
			bool found = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour) found |= Call(c, message, arg);
			return found;
		}

		// Calls a method by name, public or private, as Unity calls its messages.
		internal static bool Call(Component c, string message, object arg) {
			MethodInfo m = Find(c.GetType(), message);
			if (m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Report(c, message, e.InnerException);
			}
			return true;
		}

		static void Report(Component c, string where, Exception e) =>
			Debug.LogError(e.GetType().Name + " in " + c.GetType().Name + "." + where + ": " + e.Message
				+ " " + e.StackTrace?.Split('\n')[0].Trim());

		internal static MethodInfo Find(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static AsyncOperation LoadAsync(string name) =>
			loading = new AsyncOperation { scene = scenes.First(s => s.Value.name == name).Key };
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
		public static float time => (float)Engine.time;
	}

	public static class Application {
		public static int loadedLevel => Engine.current;
		// As in Unity, the scene is switched at the end of the frame.
		public static void LoadLevel(int index) => Engine.pendingLoad = index;
	}

	public class AsyncOperation {
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// A name not registered makes First throw here; Unity logs an error and returns null
		/// instead.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAsync(sceneName);
	}
}
