// Stand-in for the Unity engine, which cannot run here. Not a real engine: it holds only the members
// that the scripts call, and an Engine class that does the engine's own part: it builds the scene of a
// build index with the builder that the start registered, sends the Unity messages (Awake, OnEnable,
// OnDisable, Start, Update) found by name, and runs frames of a fixed step with their invokes and
// coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj) {
			obj.destroyed = true;
		}

		internal virtual bool Alive () {
			return !destroyed;
		}

		// False for null or a destroyed object, as in Unity.
		public static implicit operator bool (Object obj) {
			return !ReferenceEquals (obj, null) && obj.Alive ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform> (); } }

		// Switching an object on wakes the scripts that it and its children bring into the scene;
		// switching it off disables them.
		public void SetActive (bool value) {
			if (active == value) {
				return;
			}
			List<GameObject> before = Engine.objects.FindAll (o => o.activeInHierarchy);
			active = value;
			if (Engine.building) {
				return;
			}
			foreach (GameObject o in Engine.objects.ToArray ()) {
				if (o.activeInHierarchy != before.Contains (o)) {
					foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ()) {
						if (value) {
							Engine.Wake (b);
						} else {
							b.Send ("OnDisable");
						}
					}
				}
			}
		}

		// A RectTransform takes the place of the Transform.
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			if (component is Transform && transform != null) {
				components.Remove (transform);
			}
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : class {
			return GetComponent<T> () ?? Engine.objects.Where (o => o.transform.parent == transform).Select (o => o.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		internal override bool Alive () {
			return gameObject;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add (new Engine.Call { owner = this, method = methodName, due = Time.time + time });
		}

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) {
				Engine.routines.Add (new Engine.Call { owner = this, routine = routine });
			}
		}

		public static void print (object message) {
			Debug.Log (message);
		}

		// Calls the message by name, public or private; an exception is logged and the game goes on.
		internal void Send (string message) {
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				method?.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta, pivot = new Vector2 (0.5f, 0.5f);

		// The corners of the rect, relative to its pivot, clockwise from the bottom left.
		public void GetLocalCorners (Vector3[] fourCornersArray) {
			float x = -pivot.x * sizeDelta.x, y = -pivot.y * sizeDelta.y;
			fourCornersArray [0] = new Vector3 (x, y, 0);
			fourCornersArray [1] = new Vector3 (x, y + sizeDelta.y, 0);
			fourCornersArray [2] = new Vector3 (x + sizeDelta.x, y + sizeDelta.y, 0);
			fourCornersArray [3] = new Vector3 (x + sizeDelta.x, y, 0);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;

		public void MovePosition (Vector3 position) {
			transform.position = position;
		}
	}

	public class Collider : Component {
	}

	public class AudioClip : Object {
	}

	// Missing art: a blank placeholder with a name.
	public class Sprite : Object {
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent (Type requiredComponent) {
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static bool operator == (Vector3 a, Vector3 b) {
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode () {
			return (x, y, z).GetHashCode ();
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}

		// Moves at most maxDistanceDelta towards target, landing on it exactly when it is that close.
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float distance = (float)Math.Sqrt (dx * dx + dy * dy + dz * dz);
			if (distance <= maxDistanceDelta || distance == 0) {
				return target;
			}
			float f = maxDistanceDelta / distance;
			return new Vector3 (current.x + dx * f, current.y + dy * f, current.z + dz * f);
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

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, z, w);
		}
	}

	public static class Mathf {
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static float Clamp01 (float value) { return Math.Clamp (value, 0f, 1f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// The max is left out.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Time {
		public static float time, deltaTime, realtimeSinceStartup, timeScale = 1f;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.Error.WriteLine ("Error: " + message);
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Application {
		public static int loadedLevel;
		public static bool isQuitting;

		public static void OpenURL (string url) {
			Console.WriteLine ("Opening " + url);
		}

		// Saves the prefs and ends the run; the start stops reading commands.
		public static void Quit () {
			PlayerPrefs.Save ();
			isQuitting = true;
		}
	}

	// Values live in memory; when the start names a file they are read from it and written back to it.
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) {
			return values.TryGetValue (key, out object value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue) {
			return values.TryGetValue (key, out object value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}

		public static void Load (string file) {
			path = file;
			if (File.Exists (path)) {
				foreach (string[] line in File.ReadAllLines (path).Select (l => l.Split ('\t'))) {
					values [line [0]] = int.TryParse (line [1], out int number) ? number : (object)float.Parse (line [1], CultureInfo.InvariantCulture);
				}
			}
		}

		public static void Save () {
			if (path != null) {
				File.WriteAllLines (path, values.Select (v => v.Key + "\t" + Convert.ToString (v.Value, CultureInfo.InvariantCulture)));
			}
		}
	}

	public class AsyncOperation {
		public float progress;
		public bool isDone;
		internal int sceneIndex;
	}

	/// <summary>
	/// The engine's part: the scenes that the start registers by build index, the objects of the scene
	/// now loaded, and the frames.
	/// </summary>
	public static class Engine {
		public class Call {
			public MonoBehaviour owner;
			public string method;
			public float due;
			public IEnumerator routine;
		}

		const float step = 0.02f;
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Call> invokes = new List<Call> (), routines = new List<Call> ();
		internal static bool building;
		internal static AsyncOperation loading;

		// Destroys the scene now loaded, with its invokes and coroutines, and builds the one of that
		// build index. Its scripts wake once every field is set, as Unity fills a scene before any Awake.
		public static void LoadScene (int buildIndex) {
			objects.ForEach (Object.Destroy);
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			Application.loadedLevel = buildIndex;
			building = true;
			scenes [buildIndex] ();
			building = false;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.gameObject.activeInHierarchy) {
					Wake (b);
				}
			}
		}

		internal static void Wake (MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				b.Send ("Awake");
			}
			b.Send ("OnEnable");
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		// One frame: the invokes that are due in scaled time, Start, Update, the loading scene, one step
		// of each coroutine.
		public static void Frame () {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += step;
			foreach (Call call in invokes.Where (c => c.due <= Time.time).OrderBy (c => c.due).ToList ()) {
				invokes.Remove (call);
				if (call.owner) {
					call.owner.Send (call.method);
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Send ("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started && b.gameObject.activeInHierarchy) {
					b.Send ("Update");
				}
			}
			if (loading != null && loading.progress < 0.9f) {
				loading.progress = Math.Min (0.9f, loading.progress + 0.3f);
			} else if (loading != null) {
				LoadScene (loading.sceneIndex);
				loading.isDone = true;
				loading = null;
			}
			foreach (Call call in routines.ToList ()) {
				if (!call.owner || !call.routine.MoveNext ()) {
					routines.Remove (call);
				}
			}
		}

		// Runs frames for that much game time, counted in steps, so that it ends while time is held too.
		public static void Run (float seconds) {
			for (int i = Mathf.RoundToInt (seconds / step); i > 0; i--) {
				Frame ();
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// The engine raises its progress to 0.9 over a few frames, then loads the scene.
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) {
			Engine.loading = new AsyncOperation { sceneIndex = sceneBuildIndex };
			return Engine.loading;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Component {
		public bool interactable = true;
	}

	public class Slider : Component {
		public float value;
	}
}

namespace UnityEngine.Analytics {
}

namespace UnityEngine.Sprites {
}
