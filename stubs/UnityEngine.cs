// Stand-in for the Unity engine (namespace UnityEngine), which these machines lack: only the members the
// game's scripts use and the engine work they rely on. It prints what a player would see change.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Unity clones the whole hierarchy and runs Awake at once; here each component is copied
		/// field by field, so references stay shared, children are not copied, and Awake waits for
		/// the next frame.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.activeSelf = source.activeSelf;
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components) {
				Component clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			EngineLoop.Show ("shown: " + copy.name + " at " + position);
			return copy;
		}

		/// <summary>
		/// Only a GameObject leaves the scene list when due; a component passed in is never
		/// removed, where Unity would destroy it.
		/// </summary>
		public static void Destroy (Object obj, float t) {
			EngineLoop.destroys.Add ((obj, EngineLoop.time + t));
		}

		public static T FindObjectOfType<T> () where T : Object {
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return EngineLoop.objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		/// <summary>
		/// Only the object's own flag: unlike Unity's activeInHierarchy checks, a parent's state
		/// never hides a child here.
		/// </summary>
		public bool activeSelf { get; internal set; } = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			EngineLoop.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public void SetActive (bool value) {
			if (activeSelf != value)
				EngineLoop.Show ((value ? "shown: " : "hidden: ") + name);
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			// Copied once, unlike Unity, where a component's name always reads its object's; a
			// later rename, or Instantiate's (Clone) name, never reaches the component.
			c.name = name;
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) {
			return EngineLoop.objects.FirstOrDefault (o => o.activeSelf && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return EngineLoop.objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on != value)
					EngineLoop.Show ((value ? "on: " : "off: ") + name + " " + GetType ().Name);
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Unlike Unity, deactivating or destroying the object does not stop the routine; only
		/// StopCoroutine or the routine's end does.
		/// </summary>
		public Coroutine StartCoroutine (System.Collections.IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			EngineLoop.coroutines.Add (c);
			EngineLoop.Step (c);
			return c;
		}

		public void StopCoroutine (System.Collections.IEnumerator routine) {
			EngineLoop.coroutines.RemoveAll (c => c.routine == routine);
		}
	}

	public class Coroutine {
		internal System.Collections.IEnumerator routine;
		internal double due;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion { forward = new Vector3 (0, 0, 1) };
		/// <summary>
		/// A plain field: setting it neither makes position relative nor moves anything, unlike
		/// Unity.
		/// </summary>
		public Transform parent;
		public Vector3 forward { get { return rotation.forward; } }

		public void LookAt (Vector3 target) {
			rotation = new Quaternion { forward = (target - position).normalized };
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return this * (1 / magnitude); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>Only as far as LookAt and forward need: it keeps the direction faced.</summary>
	public struct Quaternion {
		public Vector3 forward;
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Never goes back to false, unlike Unity's read-only flag, which clears when playback
		/// ends.
		/// </summary>
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			EngineLoop.Show ("sound: " + name);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public class Camera : Behaviour {
		/// <summary>The crosshair sits at the screen's centre, so the ray runs along the camera's forward.</summary>
		public Ray ScreenPointToRay (Vector3 screenPoint) {
			return new Ray { origin = transform.position, direction = transform.forward };
		}
	}

	public class Canvas : Behaviour {
	}

	public class AnimatorStateInfo {
		internal string state;
		public bool IsName (string name) {
			return state == name;
		}
	}

	public class Animator : Behaviour {
		/// <summary>The state playing now; the host or a test sets it.</summary>
		public string state = "Idle";
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		/// <summary>
		/// Triggers pile up and are never consumed, unlike Unity, where a transition resets them.
		/// </summary>
		public List<string> triggers = new List<string> ();

		public void SetBool (string param, bool value) {
			bools[param] = value;
			EngineLoop.Show ("animator: " + name + " " + param + " = " + value);
		}

		public void SetTrigger (string param) {
			triggers.Add (param);
			EngineLoop.Show ("animator: " + name + " " + param);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) {
			return new AnimatorStateInfo { state = state };
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
	}

	public class BoxCollider : Behaviour {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public static class Physics {
		/// <summary>The nearest enabled box collider on an active object, each an axis-aligned box.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			float best = maxDistance;
			hit = new RaycastHit ();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider> ().Where (b => b.enabled)) {
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] c = { box.transform.position.x, box.transform.position.y, box.transform.position.z };
				float[] s = { box.size.x, box.size.y, box.size.z };
				float near = 0, far = best;
				for (int i = 0; i < 3; i++) {
					float t1 = (c[i] - s[i] / 2 - o[i]) / d[i], t2 = (c[i] + s[i] / 2 - o[i]) / d[i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				// A ray starting inside a box hits it at its origin here, while Unity's Raycast
				// ignores colliders it starts inside.
				if (near <= far && near < best) {
					best = near;
					hit.point = origin + direction * near;
				}
			}
			return best < maxDistance;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return EngineLoop.frame * timeScale; } }
	}

	public static class Debug {
		public static void LogError (object message) {
			EngineLoop.Show ("error: " + message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		public static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/PATH.json beside the program into a new object holding a component of the
		/// type; a Transform or GameObject field is given as a position [x, y, z].
		/// </summary>
		public static Object Load (string path, Type type) {
			string file = System.IO.Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
			GameObject holder = new GameObject (path);
			Component c = holder.AddComponent (type);
			foreach (JsonProperty p in JsonDocument.Parse (System.IO.File.ReadAllText (file)).RootElement.EnumerateObject ()) {
				var field = type.GetField (p.Name);
				if (field.FieldType == typeof (Transform) || field.FieldType == typeof (GameObject)) {
					float[] v = p.Value.Deserialize<float[]> ();
					GameObject at = new GameObject (p.Name);
					at.transform.position = new Vector3 (v[0], v[1], v[2]);
					field.SetValue (c, field.FieldType == typeof (Transform) ? at.transform : at);
				} else {
					field.SetValue (c, p.Value.Deserialize (field.FieldType));
				}
			}
			return c;
		}
	}

	/// <summary>
	/// The engine's loop: scenes by name, each built by a builder the host registers, and game time
	/// passing in 0.02 s frames.
	/// </summary>
	public static class EngineLoop {
		public const float frame = 0.02f;
		public static double time;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<(Object, double)> destroys = new List<(Object, double)> ();
		internal static string pendingScene;
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static HashSet<Component> awoken = new HashSet<Component> (), started = new HashSet<Component> ();
		static bool building;

		public static void Register (string scene, Action build) {
			builders[scene] = build;
		}

		/// <summary>Prints what a player would see change, once a scene is built.</summary>
		public static void Show (string line) {
			if (!building)
				Console.WriteLine ("  " + line);
		}

		/// <summary>Lets that many seconds of game time pass.</summary>
		public static void Run (float seconds) {
			for (int i = Math.Max (1, (int)Math.Round (seconds / frame)); i > 0; i--)
				Frame ();
		}

		static void Frame () {
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				objects.Clear ();
				coroutines.Clear ();
				destroys.Clear ();
				awoken.Clear ();
				started.Clear ();
				building = true;
				builders[scene] ();
				building = false;
				Show ("scene: " + scene);
			}
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour> ();
			foreach (MonoBehaviour s in scripts)
				if (awoken.Add (s))
					Call (s, "Awake");
			foreach (MonoBehaviour s in scripts)
				if (s.enabled && started.Add (s))
					Call (s, "Start");
			foreach (MonoBehaviour s in scripts)
				if (s.enabled && s.gameObject.activeSelf)
					Call (s, "Update");
			time += frame * Time.timeScale;
			foreach (Coroutine c in coroutines.ToArray ())
				if (coroutines.Contains (c) && c.due <= time + 1e-6)
					Step (c);
			foreach (var d in destroys.Where (d => d.Item2 <= time + 1e-6).ToArray ()) {
				destroys.Remove (d);
				objects.Remove (d.Item1 as GameObject);
			}
		}

		static void Call (MonoBehaviour script, string method) {
			var m = script.GetType ().GetMethod (method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			try {
				m?.Invoke (script, null);
			} catch (System.Reflection.TargetInvocationException e) {
				Show ("exception: " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Step (Coroutine c) {
			try {
				if (!c.routine.MoveNext ()) {
					coroutines.Remove (c);
					return;
				}
			} catch (Exception e) {
				coroutines.Remove (c);
				Show ("exception: " + e.GetType ().Name + ": " + e.Message);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays; anything else yielded, such as a nested coroutine,
			// resumes on the next frame, where Unity would wait for it to finish.
			c.due = time + (wait == null ? 0 : wait.seconds);
		}
	}
}
