// Stand-in for the Unity engine, not the engine itself: only the members that src/ and the example
// call. Application.Frame runs one frame as the engine does: Start, physics (bodies move, overlaps
// begin), Update, OnGUI, then removes destroyed objects and loads the scene asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Copies each component but the Transform member by member, so a field that pointed at the
		/// original, as Yol.yol does, still points at it; Unity points references to the original's
		/// own objects at the copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component component in source.components.Skip (1)) {
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour) {
					behaviour.started = false;
				}
				copy.components.Add (clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Takes a GameObject only, where Unity also destroys a single component.
		/// </summary>
		public static void Destroy (Object obj) {
			((GameObject)obj).destroyed = true;
		}
	}

	/// <summary>
	/// A prefab is made with prefab true: it stays out of the running scene.
	/// </summary>
	public class GameObject : Object {
		public static readonly List<GameObject> scene = new List<GameObject> ();
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;

		public GameObject (string name, bool prefab = false) {
			this.name = name;
			AddComponent<Transform> ();
			if (!prefab) {
				scene.Add (this);
			}
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Any tag gives null when no object has it; Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.FirstOrDefault (o => !o.destroyed && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		// Calls a script's message by name, as the engine does, unless it is disabled or destroyed.
		internal void Send (string message, params object[] args) {
			if (!methods.TryGetValue ((GetType (), message), out MethodInfo method)) {
				method = methods[(GetType (), message)] = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			// Disabled scripts get no message here, collision and trigger messages included, while
			// Unity still sends those two to a disabled script.
			if (method != null && enabled && !gameObject.destroyed) {
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	/// <summary>
	/// A box of the given size centred on its object.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector2 size;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public class Camera : Behaviour {
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); } }
	}

	public class Animator : Behaviour {
		public string state;

		public void Play (string stateName, int layer, float normalizedTime) {
			state = stateName;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;

		/// <summary>
		/// Logs the clip name to standard error instead of playing sound, as PlayClipAtPoint below
		/// does too.
		/// </summary>
		public void Play () {
			Debug.Log ("Sound: " + clip.name);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Debug.Log ("Sound: " + clip.name);
		}
	}

	public class AudioClip : Object {
	}

	public class AnimationClip : Object {
	}

	public class Texture2D : Object {
	}

	public class GUIStyle {
		public int fontSize;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString () {
			return string.Format ("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// Degrees about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			double rx = x * Math.PI / 360, ry = y * Math.PI / 360, rz = z * Math.PI / 360;
			double cx = Math.Cos (rx), sx = Math.Sin (rx), cy = Math.Cos (ry), sy = Math.Sin (ry), cz = Math.Cos (rz), sz = Math.Sin (rz);
			return new Quaternion ((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz), (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos (Math.Min (dot * sign, 1)), sine = Math.Sin (angle);
			double wa = sine < 1e-6 ? 1 - t : Math.Sin ((1 - t) * angle) / sine;
			double wb = (sine < 1e-6 ? t : Math.Sin (t * angle) / sine) * sign;
			return new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Time {
		public static int frameCount;

		/// <summary>
		/// Fixed at one sixtieth, unlike Unity's measured frame time, so 60 frames are exactly one
		/// second of game time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1080 by 1920 portrait screen, where Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1080; } }

		public static int height { get { return 1920; } }
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// The host sets fire1 (with mousePosition), escape or touches; they last one frame.
	/// </summary>
	public static class Input {
		public static bool fire1;
		public static bool escape;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetButtonDown (string buttonName) {
			return buttonName == "Fire1" && fire1;
		}

		public static bool GetKeyDown (KeyCode key) {
			return key == KeyCode.Escape && escape;
		}

		public static Touch GetTouch (int index) {
			return touches[index];
		}
	}

	/// <summary>
	/// Records what each frame draws; a Button is pressed when the frame's tap lies in it.
	/// </summary>
	public static class GUI {
		public static readonly List<(string kind, string text, Rect rect)> drawn = new List<(string kind, string text, Rect rect)> ();
		public static Color color;

		public static void Box (Rect position, string text) {
			drawn.Add (("Box", text, position));
		}

		public static void Box (Rect position, string text, GUIStyle style) {
			Box (position, text);
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			drawn.Add (("Label", text, position));
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			drawn.Add (("Button", text, position));
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.fire1 && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			drawn.Add (("Texture", image.name, position));
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory only and are gone when the process ends, while Unity keeps them
		/// between runs.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return values.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random ();

		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	/// <summary>
	/// Scenes are registered by the host in build order; LoadLevel takes effect at the frame's end.
	/// </summary>
	public static class Application {
		public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)> ();
		public static int loadedLevel;
		public static string loadedLevelName;
		public static bool quit;
		static int? next;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static void LoadLevel (string name) {
			next = scenes.FindIndex (s => s.name == name);
		}

		public static void LoadLevel (int index) {
			next = index;
		}

		public static void Quit () {
			quit = true;
		}

		public static void Frame () {
			Load ();
			Time.frameCount++;
			GUI.drawn.Clear ();
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.started)) {
				behaviour.started = true;
				behaviour.Send ("Start");
			}
			Physics ();
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				behaviour.Send ("Update");
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				behaviour.Send ("OnGUI");
			}
			GameObject.scene.RemoveAll (o => o.destroyed);
			Input.fire1 = Input.escape = false;
			Input.touches = new Touch[0];
			Load ();
		}

		static List<MonoBehaviour> Behaviours () {
			return GameObject.scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
		}

		static void Load () {
			if (next == null) {
				return;
			}
			loadedLevel = next.Value;
			loadedLevelName = scenes[loadedLevel].name;
			next = null;
			GameObject.scene.Clear ();
			GUI.drawn.Clear ();
			scenes[loadedLevel].build ();
		}

		static void Physics () {
			// Bodies move only by their velocity: there is no gravity, which a Unity Rigidbody has
			// by default, and overlapping bodies are not pushed apart.
			foreach (GameObject o in GameObject.scene.Where (o => o.GetComponent<Rigidbody> () != null)) {
				Vector3 p = o.transform.position, v = o.GetComponent<Rigidbody> ().velocity;
				o.transform.position = new Vector3 (p.x + v.x * Time.deltaTime, p.y + v.y * Time.deltaTime, p.z + v.z * Time.deltaTime);
			}
			List<Collider> colliders = GameObject.scene.Select (o => o.GetComponent<Collider> ()).Where (c => c != null).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					float left = Math.Max (pa.x - a.size.x / 2, pb.x - b.size.x / 2), right = Math.Min (pa.x + a.size.x / 2, pb.x + b.size.x / 2);
					float bottom = Math.Max (pa.y - a.size.y / 2, pb.y - b.size.y / 2), top = Math.Min (pa.y + a.size.y / 2, pb.y + b.size.y / 2);
					if (left >= right || bottom >= top || a.GetComponent<Rigidbody> () == null && b.GetComponent<Rigidbody> () == null || a.gameObject.destroyed || b.gameObject.destroyed) {
						continue;
					}
					now.Add ((a, b));
					if (touching.Contains ((a, b))) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						Send (a, "OnTriggerEnter", b);
						Send (b, "OnTriggerEnter", a);
					} else {
						Collision hit = new Collision { contacts = new[] { new ContactPoint { point = new Vector3 ((left + right) / 2, (bottom + top) / 2, pa.z) } } };
						Send (a, "OnCollisionEnter", hit);
						Send (b, "OnCollisionEnter", hit);
					}
				}
			}
			touching = now;
		}

		static void Send (Collider to, string message, object arg) {
			foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				behaviour.Send (message, arg);
			}
		}
	}
}
