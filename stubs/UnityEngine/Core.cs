// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, coroutines): not Unity, a plain headless replacement written from what the game's
// scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.All)]
	public class HideInInspector : Attribute { }

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals here is reference equality only, so a destroyed object does not equal null
		/// through Equals; Unity's Equals treats it as null, as == does.
		/// </summary>
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives just the name in this stub; Unity's ToString adds the type in parentheses, such as
		/// "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object =>
			(T)(Object)Engine.Copy(original as GameObject, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)(Object)Engine.Copy(original as GameObject, position, rotation);

		// Takes effect at the end of the frame, or t seconds of scaled time later.
		public static void Destroy(Object obj, float t = 0) {
			if (obj == null) return;
			if (t <= 0) Engine.doomed.Add(obj);
			else Engine.After(t, obj as GameObject ?? ((Component)obj).gameObject, () => Engine.doomed.Add(obj));
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T found) return found;
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			inScene = Engine.Register(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy =>
			!destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			Check();
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, value);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (inScene && !Engine.building && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : class {
			Check();
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		// Unity throws when a destroyed object is used; so does the stand-in.
		void Check() {
			if (destroyed) throw new NullReferenceException("The GameObject '" + name + "' has been destroyed but is still accessed.");
		}

		// Calls the method, public or private, on every script of this object.
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!activeInHierarchy) return;
			if (!Engine.Send(this, methodName, null) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool found = false;
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) found |= Engine.Send(t.gameObject, methodName, null);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Names are matched whole in this stub; Unity's Find also accepts a hierarchy path such as
		/// "Canvas/Gameplay".
		/// </summary>
		public static GameObject Find(string name) =>
			Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	public class Component : Object {
		internal bool on = true, awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
	}

	public class Coroutine {
		internal IEnumerator body;
		internal string name;
		internal bool done;
		internal double wake;
		internal int frame;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public Coroutine StartCoroutine(string methodName) {
			Coroutine r = Engine.StartRoutine(this, (IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null));
			if (r != null) r.name = methodName;
			return r;
		}

		// Stops the coroutine started with this same enumerator.
		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine r in routines)
				if (r.body == routine) r.done = true;
		}

		// Stops the coroutines started with this method's name.
		public void StopCoroutine(string methodName) {
			foreach (Coroutine r in routines)
				if (r.name == methodName) r.done = true;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine r in routines) r.done = true;
		}

		public void Invoke(string methodName, float time) =>
			Engine.After(time, gameObject, () => Engine.Call(this, methodName, null));

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => parentT == null ? this : parentT.root;

		public Vector3 position {
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation {
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		// Keeps the world pose, as Unity does.
		public Transform parent {
			get => parentT;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}
	}
}
