// The driver of the Unity stand-in, for the host and the tests; not part of Unity's API. It keeps
// the live objects, sends the engine's messages as Unity does (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit), runs frames of 0.02 s,
// coroutines and Invoke timers, scene loads, quit, and a reset between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Timer {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public double at;
			public int frame;
			public float repeat = -1;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static List<Timer> timers = new List<Timer> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static bool building;
		internal static string level;
		internal static double time, realTime;
		internal static int frame;

		// Builds the named scene's objects; the host sets it.
		public static Action<string> SceneBuilder;
		// Where what the player sees or hears is printed, one line each.
		public static Action<string> Output = Console.WriteLine;
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.prefs; } }

		public static GameObject Find (string path, bool activeOnly = false) {
			string[] names = path.Split ('/');
			return objects.Find (o => (!activeOnly || o.activeInHierarchy) && Matches (o.transform, names, names.Length - 1));
		}

		static bool Matches (Transform t, string[] names, int i) {
			return i < 0 || t != null && t.name == names[i] && Matches (t.parent, names, i - 1);
		}

		internal static MethodInfo Method (Type type, string name) {
			if (!methods.TryGetValue ((type, name), out MethodInfo m)) {
				m = methods[(type, name)] = type.GetMethods (Members).FirstOrDefault (x => x.Name == name && x.GetParameters ().Length < 2);
			}
			return m;
		}

		// Calls the named method if the behaviour has one; a value goes to a method that takes one.
		internal static bool Call (MonoBehaviour target, string name, object value = null) {
			MethodInfo m = Method (target.GetType (), name);
			if (m == null) {
				return false;
			}
			try {
				ParameterInfo[] ps = m.GetParameters ();
				m.Invoke (target, ps.Length == 0 ? null : new[] { Convert (value, ps[0].ParameterType) });
			} catch (Exception e) {
				Fail (e);
			}
			return true;
		}

		public static object Convert (object value, Type type) {
			return value is IConvertible && !type.IsInstanceOfType (value) ? System.Convert.ChangeType (value, type, CultureInfo.InvariantCulture) : value;
		}

		// As in Unity, an exception in a script is logged and the game goes on.
		public static void Fail (Exception e) {
			if (e is TargetInvocationException) {
				e = e.InnerException;
			}
			Output ("error: " + e.GetType ().Name + ": " + e.Message + " in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name);
		}

		internal static void Wake (Component c) {
			if (!(c is MonoBehaviour m) || !m || !m.gameObject.activeInHierarchy) {
				return;
			}
			if (!m.awoken) {
				m.awoken = true;
				Call (m, "Awake");
			}
			if (m.isActiveAndEnabled) {
				Call (m, "OnEnable");
			}
		}

		internal static void Activate (GameObject g, bool on) {
			if (building) {
				return;
			}
			foreach (Component c in g.components.ToArray ()) {
				if (on) {
					Wake (c);
				} else if (c is MonoBehaviour m && m.awoken) {
					// Deactivating an object stops its coroutines.
					timers.RemoveAll (t => t.owner == m && t.routine != null);
					if (m.enabled) {
						Call (m, "OnDisable");
					}
				}
			}
			foreach (Transform child in g.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					Activate (child.gameObject, on);
				}
			}
		}

		internal static void Remove (Object o) {
			if (!o) {
				return;
			}
			if (o is GameObject g) {
				g.transform.parent = null;
				foreach (Transform child in g.transform.children.ToArray ()) {
					Remove (child.gameObject);
				}
				foreach (Component c in g.components.ToArray ()) {
					Remove (c);
				}
				g.destroyed = true;
				objects.Remove (g);
				return;
			}
			var component = (Component)o;
			timers.RemoveAll (t => ReferenceEquals (t.owner, component));
			if (component is MonoBehaviour m && m.awoken) {
				if (m.isActiveAndEnabled) {
					Call (m, "OnDisable");
				}
				Call (m, "OnDestroy");
			}
			component.destroyed = true;
			component.gameObject.components.Remove (component);
		}

		// Clones a hierarchy with its components; references into the original point into the clone.
		internal static GameObject Clone (GameObject original) {
			var map = new Dictionary<Object, Object> ();
			bool wasBuilding = building;
			building = true;
			GameObject copy = Copy (original, null, map);
			foreach (var pair in map.Where (p => p.Key is Component && !(p.Key is Transform))) {
				for (Type t = pair.Key.GetType (); t != typeof (Component); t = t.BaseType) {
					// Every field declared below Component is copied, private ones included,
					// except MonoBehaviour's own. A list, or any other reference that is neither a
					// Unity Object nor an array of them, ends up shared with the original. Unity's
					// Instantiate differs: it copies serialized fields only and gives the clone
					// its own lists.
					foreach (FieldInfo f in t.GetFields (Members | BindingFlags.DeclaredOnly)) {
						if (t != typeof (MonoBehaviour)) {
							f.SetValue (pair.Value, Remap (f.GetValue (pair.Key), map));
						}
					}
				}
			}
			building = wasBuilding;
			if (copy.activeInHierarchy) {
				Activate (copy, true);
			}
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject (original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				map[c] = copy.Add (c.GetType ());
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			if (value is Object[] array) {
				array = (Object[])array.Clone ();
				for (int i = 0; i < array.Length; i++) {
					array[i] = (Object)Remap (array[i], map);
				}
				return array;
			}
			return value is Object o && map.TryGetValue (o, out Object copy) ? copy : value;
		}

		internal static void StartRoutine (MonoBehaviour m, string name) {
			try {
				Step (new Timer { owner = m, name = name, routine = (IEnumerator)Method (m.GetType (), name).Invoke (m, null) });
			} catch (Exception e) {
				Fail (e);
			}
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits scaled time.
		static void Step (Timer t) {
			timers.Remove (t);
			try {
				if (!t.routine.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Fail (e);
				return;
			}
			t.at = time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
			t.frame = frame + 1;
			timers.Add (t);
		}

		static MonoBehaviour[] Behaviours () { return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToArray (); }

		static void Each (string message) {
			foreach (MonoBehaviour m in Behaviours ()) {
				if (m.started && m.isActiveAndEnabled) {
					Call (m, message);
				}
			}
		}

		public static void Frame () {
			Flush ();
			frame++;
			// Each frame advances exactly 0.02 s, scaled by timeScale. In Unity, the frame time
			// follows the real time the frame took.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			realTime += 0.02;
			// As in Unity, physics steps stop while time is frozen.
			if (Time.timeScale > 0) {
				// FixedUpdate runs once per frame here. Unity runs it as many times as fixed steps
				// fit into the elapsed time, which may be zero or several.
				Each ("FixedUpdate");
			}
			Each ("Update");
			foreach (Timer t in timers.ToArray ()) {
				if (!timers.Contains (t) || frame < t.frame || time < t.at - 1e-4) {
					continue;
				}
				if (t.routine != null) {
					Step (t);
					continue;
				}
				if (t.repeat < 0) {
					timers.Remove (t);
				} else {
					t.at += t.repeat;
					t.frame = frame + 1;
				}
				Call (t.owner, t.name);
			}
			Each ("LateUpdate");
			Flush ();
		}

		// Ends a command or frame: pending destroys, then a pending scene load, then pending Starts.
		public static void Flush () {
			while (true) {
				if (doomed.Count > 0) {
					Object[] dead = doomed.ToArray ();
					doomed.Clear ();
					foreach (Object o in dead) {
						Remove (o);
					}
				} else if (level != null) {
					Load ();
				} else {
					MonoBehaviour[] starting = Behaviours ().Where (m => m.awoken && !m.started && m.isActiveAndEnabled).ToArray ();
					if (starting.Length == 0) {
						return;
					}
					foreach (MonoBehaviour m in starting) {
						if (!m.started && m.isActiveAndEnabled) {
							m.started = true;
							Call (m, "Start");
						}
					}
				}
			}
		}

		static void Load () {
			string scene = level;
			level = null;
			foreach (GameObject o in objects.ToArray ()) {
				if (o.transform.parent == null && !o.kept) {
					Remove (o);
				}
			}
			Output ("scene " + scene);
			building = true;
			SceneBuilder (scene);
			building = false;
			foreach (GameObject o in objects.ToArray ()) {
				foreach (Component c in o.components.ToArray ()) {
					if (c is MonoBehaviour m && !m.awoken) {
						Wake (m);
					}
				}
			}
		}

		public static void Quit () {
			foreach (MonoBehaviour m in Behaviours ()) {
				if (m.awoken) {
					Call (m, "OnApplicationQuit");
				}
			}
			foreach (GameObject o in objects.ToArray ()) {
				if (o.transform.parent == null) {
					Remove (o);
				}
			}
		}

		public static void Reset () {
			foreach (GameObject o in objects) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			doomed.Clear ();
			timers.Clear ();
			PlayerPrefs.prefs.Clear ();
			level = null;
			time = realTime = 0;
			frame = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			// The generator is reseeded with 1 on every reset, so random draws repeat from run to
			// run. Unity seeds Random randomly at startup.
			Random.generator = new System.Random (1);
			Advertisements.Advertisement.ready = false;
			AppLovin.Reset ();
		}

		public static void Start (string scene) {
			Reset ();
			Application.LoadLevel (scene);
			Flush ();
		}
	}
}
