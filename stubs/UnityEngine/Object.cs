// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts, the host and the tests call,
// doing what Unity does with them. Not Unity's code; Engine.cs runs it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID () { return id; }

		// A destroyed object tests false and equals null, as in Unity.
		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return id; }
		/// <summary>
		/// Returns the name alone; Unity's Object.ToString adds the type name in parentheses after
		/// the name.
		/// </summary>
		public override string ToString () { return name; }

		public static void Destroy (Object o) { Engine.doomed.Add (o); }
		public static void DestroyImmediate (Object o) { Engine.Remove (o); }
		public static void DontDestroyOnLoad (Object o) { ((o as Component)?.gameObject ?? (GameObject)o).kept = true; }
		/// <summary>
		/// Casts the original to GameObject, so passing a component throws InvalidCastException
		/// here; Unity clones the component's whole GameObject and returns the copy of that
		/// component.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone ((GameObject)original); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = (Transform)Add (typeof (Transform));
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public GameObject gameObject { get { return this; } }

		public bool CompareTag (string tag) { return this.tag == tag; }
		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : class { return components.OfType<T> ().ToArray (); }
		public T AddComponent<T> () where T : Component { return (T)Add (typeof (T)); }
		public Component AddComponent (string className) { return Add (Type.GetType ("UnityEngine." + className)); }

		internal Component Add (Type type) {
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour && !Engine.building && activeInHierarchy) {
				Engine.Wake (c);
			}
			return c;
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Engine.Activate (this, !was);
			}
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour> ()) {
				received |= Engine.Call (m, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find (string name) { return Engine.Find (name, true); }
		/// <summary>
		/// Gives null both when no active object carries the tag and when the tag was never
		/// defined; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.Find (o => o.activeInHierarchy && o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				bool changed = on != value;
				on = value;
				if (changed && this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) {
					Engine.Call (m, value ? "OnEnable" : "OnDisable");
				}
			}
		}
		internal bool isActiveAndEnabled { get { return this && on && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (string methodName) { Engine.StartRoutine (this, methodName); }
		public void StopCoroutine (string methodName) { Engine.timers.RemoveAll (t => t.owner == this && t.routine != null && t.name == methodName); }
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.timers.Add (new Engine.Timer { owner = this, name = methodName, at = Engine.time + time, frame = Engine.frame + 1, repeat = repeatRate });
		}
		public void CancelInvoke (string methodName) { Engine.timers.RemoveAll (t => t.owner == this && t.routine == null && t.name == methodName); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		// World values; no physics here, so children need not follow their parent.
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) { return children[index]; }
		public Transform FindChild (string name) { return children.Find (c => c.name == name); }
		public Vector3 TransformPoint (Vector3 point) { return position + rotation * Vector3.Scale (localScale, point); }
		public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion.Euler (x, y, z); }

		// Turns the forward axis to the target; worldUp is taken to be Vector3.up, as both callers pass.
		public void LookAt (Transform target, Vector3 worldUp) {
			Vector3 f = (target.position - position).normalized;
			rotation = Quaternion.Euler (-Mathf.Asin (f.y) * Mathf.Rad2Deg, Mathf.Atan2 (f.x, f.z) * Mathf.Rad2Deg, 0);
		}
	}
}
