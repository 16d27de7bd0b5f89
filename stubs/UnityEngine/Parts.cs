// Stand-in for the rest of Unity's API that the scripts call: time, saved preferences, scene
// loads, the log, cameras, renderers and materials, audio, colliders, wheel colliders, legacy
// particle emitters, coroutine waits, gizmos and the uGUI Text and Button. Art and sound have names
// only; what the player would see or hear is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.time; } }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) { return prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static string GetString (string key, string defaultValue) { return prefs.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString (string key, string value) { prefs[key] = value; }
	}

	public static class Application {
		// The load happens once the current command or frame ends.
		public static void LoadLevel (string name) { Engine.level = name; }
		// Prints the address; nothing is opened.
		public static void OpenURL (string url) { Engine.Output ("open " + url); }
	}

	public static class Debug {
		public static void Log (object message) { Engine.Output ("log: " + message); }
		public static void LogWarning (object message) { Engine.Output ("warning: " + message); }
		public static void LogError (object message) { Engine.Output ("error: " + message); }
	}

	public class Camera : Behaviour {
		// The enabled camera on an active object tagged MainCamera.
		public static Camera mainCamera {
			get { return Engine.objects.Where (o => o.activeInHierarchy && o.tag == "MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c && c.enabled); }
		}
	}

	public class Texture2D : Object {
		public Texture2D (int width, int height) { }
	}

	public class Material : Object {
		public Texture2D mainTexture;
		SortedDictionary<string, float> floats = new SortedDictionary<string, float> ();

		public void SetFloat (string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat (string propertyName) { return floats.TryGetValue (propertyName, out float v) ? v : 0; }

		public override string ToString () { return name + (mainTexture ? " " + mainTexture.name : "") + string.Concat (floats.Select (f => " " + f.Key + " " + Mathf.Text (f.Value))); }
	}

	public class Renderer : Behaviour {
		public Material material = new Material { name = "Default" };
	}

	public class TrailRenderer : Renderer { }

	public class AudioClip : Object {
		public float length;

		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1;
		public float pitch = 1;
		double playedAt = -1;

		// From Play until the clip's length has passed or Stop; a looping source plays on.
		public bool isPlaying { get { return playedAt >= 0 && (loop || Engine.realTime < playedAt + (clip ? clip.length : 0)); } }

		public void Play () {
			playedAt = Engine.realTime;
			Engine.Output ("sound " + (clip ? clip.name : "none") + " on " + name + " pitch " + Mathf.Text (pitch));
		}

		public void Stop () { playedAt = -1; }
	}

	public class Collider : Behaviour { }

	public struct WheelHit {
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider {
		public Vector3 center;
		public float steerAngle;
		public float rpm;
		// The sideways slip that Unity's physics would compute; set from outside.
		public float sidewaysSlip;

		public bool GetGroundHit (out WheelHit hit) {
			hit = new WheelHit { sidewaysSlip = sidewaysSlip };
			return true;
		}
	}

	// Each Emit adds one particle; particles stay until ClearParticles.
	public class ParticleEmitter : Component {
		public bool emit;
		public int particleCount;

		public void Emit () { particleCount++; }
		public void ClearParticles () { particleCount = 0; }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Editor drawing: nothing to do here.
	public static class Gizmos {
		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size) { }
	}
}

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Button : MonoBehaviour { }
}
