// Stand-in for the Unity engine (UnityEngine.dll): only the members that src/ calls, and the least
// host part that runs them (Host: frames, coroutines, delayed Destroy, reported collisions, the
// scene list). No physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static void Destroy (Object obj, float t = 0f)
		{
			// Only a GameObject can be passed here: a component fails the cast, where Unity
			// destroys just that component; no OnDestroy is sent.
			Host.destroys.Add (((GameObject)obj, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public T AddComponent<T> () where T : Component, new()
		{
			// Unlike Unity, AddComponent calls neither Awake nor OnEnable; a behaviour's first
			// call here is Start, from Host.Frame.
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			// OnEnable goes only to this object's own behaviours, disabled ones too; Unity also
			// reaches children that become active, skips disabled behaviours and sends OnDisable,
			// which never happens here.
			if (!was && activeInHierarchy)
				Host.Send (this, "OnEnable");
		}
		public static GameObject Find (string name)
		{
			return Host.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag no object has gives an empty array here; Unity throws for a tag that is not
			// defined in its tag list.
			return Host.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		/// <summary>
		/// A routine that yields anything but WaitForSeconds is due at once, so one started in
		/// Update resumes later in the same frame; Unity waits for the next frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { Host.Resume (routine); }
	}
	/// <summary>An orthographic camera six world units high (0.01 a pixel, as PlayMove drags) that fills the screen.</summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); } }
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float unit = 6f / Screen.height;
			return transform.position + new Vector3 ((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}
	public class AudioSource : Behaviour { }
	public class SpriteRenderer : Component { public Color color = Color.white; }
	public class Collision2D { public GameObject gameObject; }
	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: children never follow a parent that moves, unlike Unity's world position.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		public Transform parent;
		public Vector3 right {
			get {
				double a = rotation.eulerAngles.z * Math.PI / 180;
				return new Vector3 ((float)Math.Cos (a), (float)Math.Sin (a), 0);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return a * -1; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Angle (Vector3 from, Vector3 to)
		{
			double m = Math.Sqrt ((double)Dot (from, from) * Dot (to, to));
			return m < 1e-15 ? 0 : (float)(Math.Acos (Math.Clamp (Dot (from, to) / m, -1, 1)) * 180 / Math.PI);
		}
		public static float SignedAngle (Vector3 from, Vector3 to, Vector3 axis)
		{
			float turn = Dot (axis, new Vector3 (from.y * to.z - from.z * to.y, from.z * to.x - from.x * to.z, from.x * to.y - from.y * to.x));
			return turn < 0 ? -Angle (from, to) : Angle (from, to);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		/// <summary>
		/// Angles are kept as given, so eulerAngles.z can read -90 where Unity normalises it to
		/// 270.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	/// <summary>Pointer state, set by the host before each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool held;
		public static int touchCount;
		internal static bool wasHeld;
		public static bool GetMouseButtonDown (int button) { return held && !wasHeld; }
		public static bool GetMouseButton (int button) { return held; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static string GetString (string key) { return prefs.GetValueOrDefault (key) as string ?? ""; }
		public static int GetInt (string key) { return prefs.GetValueOrDefault (key) is int i ? i : 0; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void Save () { }
		public static void DeleteAll () { prefs.Clear (); }
	}

	/// <summary>A load takes effect at the start of the next frame.</summary>
	public static class Application
	{
		public static int loadedLevel = -1;
		internal static int next = -1;
		public static void LoadLevel (int index) { next = index; }
		public static void LoadLevelAsync (int index) { next = index; }
		public static void Quit () { Host.quit = true; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>
	/// The host's part of the engine: the scene list it registers, the frames it runs and the
	/// collisions it reports.
	/// </summary>
	public static class Host
	{
		public static List<Action> scenes = new List<Action> ();
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)> ();
		internal static List<(GameObject obj, float at)> destroys = new List<(GameObject, float)> ();

		/// <summary>Loads a pending scene, calls Start then Update, resumes coroutines, destroys what is due.</summary>
		public static void Frame (float dt = 0.02f)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			if (Application.next >= 0) {
				objects.Clear ();
				routines.Clear ();
				destroys.Clear ();
				Application.loadedLevel = Application.next;
				Application.next = -1;
				scenes [Application.loadedLevel] ();
			}
			Each ("Start", false);
			Each ("Update", true);
			foreach (var r in routines.Where (r => r.at <= Time.time).ToArray ()) {
				routines.Remove (r);
				Resume (r.routine);
			}
			foreach (var d in destroys.Where (d => d.at <= Time.time).ToArray ()) {
				destroys.Remove (d);
				objects.RemoveAll (o => IsUnder (o.transform, d.obj));
			}
			Input.wasHeld = Input.held;
		}

		/// <summary>Reports a collision that starts (enter) or ends to the scripts of both objects.</summary>
		public static void Collide (GameObject a, GameObject b, bool enter = true)
		{
			string message = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
			Send (a, message, new Collision2D { gameObject = b });
			Send (b, message, new Collision2D { gameObject = a });
		}

		internal static void Send (GameObject o, string message, params object[] args)
		{
			foreach (var m in o.components.OfType<MonoBehaviour> ().ToArray ())
				Call (m, message, args);
		}

		internal static void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Each (string message, bool started)
		{
			foreach (var m in objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ())
				if (m.started == started && m.enabled && m.gameObject.activeInHierarchy) {
					m.started = true;
					Call (m, message);
				}
		}

		static void Call (MonoBehaviour m, string message, params object[] args)
		{
			m.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (m, args);
		}

		static bool IsUnder (Transform t, GameObject root)
		{
			return t != null && (t.gameObject == root || IsUnder (t.parent, root));
		}
	}
}
