// The console host: plays the Unity player's part. It builds the scenes (Scenes.cs), then reads
// commands, one a line, and turns them into taps, messages, triggers, notifications and frames;
// each command is echoed, then what it caused is printed. End of input quits the game.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Non-public members are included, so call and set can also reach a script's private methods
	/// and fields.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main () {
		Boot ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Exec (line);
		}
		Engine.Quit ();
	}

	public static void Boot () {
		// This must be set before Engine.Start, because the scene load that Start triggers calls
		// SceneBuilder with the scene's name.
		Engine.SceneBuilder = Scenes.Build;
		Engine.Start ("MainMenu");
	}

	public static void Exec (string line) {
		// Everything after a # is dropped, so "tap Play # start" runs "tap Play". A blank line or
		// a comment-only line is not echoed at all.
		line = line.Split ('#')[0].Trim ();
		if (line == "") {
			return;
		}
		Engine.Output ("> " + line);
		try {
			Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		} catch (Exception e) {
			// Any failure is printed as an error line and the next command still runs. This covers
			// an unknown command and also too few words, which gives an IndexOutOfRangeException.
			Engine.Fail (e);
		}
		Engine.Flush ();
	}

	static void Run (string[] words) {
		switch (words[0]) {
		case "load":
			Application.LoadLevel (words[1]);
			break;
		case "tap":
			// Only a button that is shown can be tapped.
			(GameObject.Find (words[1]) ?? throw new ArgumentException ("no button " + words[1] + " is shown")).SendMessage ("OnClick");
			break;
		case "send":
			// Every word after the message name is joined back into one argument. For example,
			// "send X Say hi there" passes "hi there" through Value.
			Get (words[1]).SendMessage (words[2], words.Length > 3 ? Value (string.Join (" ", words.Skip (3))) : null);
			break;
		case "call":
			Component target = Part (words[1], words[2], out string method);
			// Overloads are told apart only by their parameter count. When nothing matches, First
			// throws InvalidOperationException, which Exec reports.
			MethodInfo m = target.GetType ().GetMethods (Members).First (x => x.Name == method && x.GetParameters ().Length == words.Length - 3);
			object result = m.Invoke (target, m.GetParameters ().Select ((p, i) => Convert (words[i + 3], p.ParameterType)).ToArray ());
			if (m.ReturnType != typeof (void)) {
				Engine.Output ("= " + Text (result));
			}
			break;
		case "set":
			Component owner = Part (words[1], words[2], out string member);
			FieldInfo f = owner.GetType ().GetField (member, Members);
			if (f != null) {
				f.SetValue (owner, Convert (words[3], f.FieldType));
			} else {
				// A property is tried only when the type has no field of that name, private fields
				// included, and only public properties are found here. If neither exists, p is
				// null and SetValue throws.
				PropertyInfo p = owner.GetType ().GetProperty (member);
				p.SetValue (owner, Convert (words[3], p.PropertyType));
			}
			break;
		case "post":
			NotificationCenter.DefaultCenter.PostNotification (null, words[1]);
			break;
		case "enter":
			Get (words[1]).SendMessage ("OnTriggerEnter", Get (words[2]).GetComponent<Collider> (), SendMessageOptions.DontRequireReceiver);
			break;
		case "wait":
			// Seconds are turned into 0.02 s frames, rounded half to even. "wait 1" runs 50
			// frames, while "wait 0.01" gives 0.5, which rounds to 0, so no frame runs.
			for (int i = (int)Math.Round (double.Parse (words[1], CultureInfo.InvariantCulture) / 0.02); i > 0; i--) {
				Engine.Frame ();
			}
			break;
		case "show":
			Show (Get (words[1]));
			break;
		case "prefs":
			foreach (var pref in Engine.Prefs) {
				Engine.Output (pref.Key + " = " + pref.Value);
			}
			break;
		default:
			throw new ArgumentException ("unknown command " + words[0]);
		}
	}

	// An object by name or path, shown or not.
	static GameObject Get (string name) {
		return GameObject.Find (name) ?? Engine.Find (name) ?? throw new ArgumentException ("no object " + name);
	}

	static Component Part (string name, string typeAndMember, out string member) {
		string[] parts = typeAndMember.Split ('.');
		member = parts[1];
		// typeAndMember has the form "Type.member", for example "NitroController.isPlayer". The
		// first component whose short type name matches is used.
		return Get (name).GetComponents<Component> ().First (c => c.GetType ().Name == parts[0]);
	}

	// A number, true or false, a live object's name, or text.
	static object Value (string text) {
		// A number is tried first, so "1" arrives as the float 1, never as an int or as text.
		if (float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) {
			return number;
		}
		if (bool.TryParse (text, out bool flag)) {
			return flag;
		}
		// The cast lets ?? choose between a GameObject and a string.
		return (object)GameObject.Find (text) ?? text;
	}

	static object Convert (string text, Type type) {
		if (type == typeof (GameObject)) {
			return text == "null" ? null : Get (text);
		}
		if (type == typeof (Vector3)) {
			// A vector is written as "x,y,z" with no spaces, such as "0,5,-10", because the
			// command line is split on spaces.
			float[] v = text.Split (',').Select (x => float.Parse (x, CultureInfo.InvariantCulture)).ToArray ();
			return new Vector3 (v[0], v[1], v[2]);
		}
		return Engine.Convert (text, type);
	}

	static void Show (GameObject g) {
		Engine.Output (g.name + (g.activeInHierarchy ? " active" : " inactive"));
		foreach (Component c in g.GetComponents<Component> ()) {
			Type t = c.GetType ();
			var fields = t.GetFields (BindingFlags.Instance | BindingFlags.Public).Select (f => f.Name + " " + Text (f.GetValue (c)));
			// IsSubclassOf is strict, so only properties declared by subclasses of Component are
			// listed. Indexers are left out because GetValue would need an index.
			var properties = t.GetProperties (BindingFlags.Instance | BindingFlags.Public).Where (p => p.DeclaringType.IsSubclassOf (typeof (Component)) && p.GetIndexParameters ().Length == 0)
				.Select (p => p.Name + " " + Text (p.GetValue (c)));
			Engine.Output ("  " + t.Name + ": " + string.Join (", ", fields.Concat (properties)));
		}
	}

	static string Text (object value) {
		if (value is float f) {
			// Floats print with up to three decimals: 0.12345 prints as 0.123, and 2 prints as 2.
			return f.ToString ("0.###", CultureInfo.InvariantCulture);
		}
		if (value is IEnumerable list && !(value is string)) {
			return "[" + string.Join (", ", list.Cast<object> ().Select (Text)) + "]";
		}
		// A destroyed Unity object that is still referenced compares false, so it prints as null.
		return value is UnityEngine.Object o && !o ? "null" : value?.ToString () ?? "null";
	}
}
