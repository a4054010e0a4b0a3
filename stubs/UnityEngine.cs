// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which can't be had here: only the
// members that src/ calls, plus the frame loop and scene loading (class Engine) that the host drives.
// Each change that a player would see or hear prints one line. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T FindObjectOfType<T>() where T : Object {
			return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// This stub returns a new empty object named after the original plus (Clone), without the
		/// original's components or children; Unity copies them.
		/// </summary>
		public static Object Instantiate(Object original) {
			return new GameObject(original.name + "(Clone)");
		}

		public static void Destroy(Object obj) {
			// Here only a GameObject can be destroyed, and it goes at once, with its children and
			// their pending Invokes. Unity also accepts components and destroys at the end of the
			// frame.
			GameObject go = (GameObject)obj;
			Engine.Objects.RemoveAll(g => g == go || g.transform.IsChildOf(go.transform));
			Engine.Invokes.RemoveAll(i => !Engine.Objects.Contains(i.behaviour.gameObject));
			Engine.Show(go.name + " destroyed");
		}

		public override string ToString() {
			return name;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;
		bool self = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (self == value) return;
			self = value;
			Engine.Show(name + (value ? " shown" : " hidden"));
			if (!Engine.building) Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name) {
			// Matches the plain name only, whereas Unity also accepts a hierarchy path with
			// slashes.
			return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set { if (on != value) Engine.Show(gameObject.name + " " + GetType().Name + (value ? " on" : " off")); on = value; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.Invokes.Add(new Engine.Call { behaviour = this, method = methodName, due = Engine.time + time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.Invokes.Add(new Engine.Call { behaviour = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
		}

		public static void print(object message) {
			Engine.Show(message == null ? "Null" : message.ToString());
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		readonly List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			set { if (up != null) up.children.Remove(this); up = value; if (value != null) value.children.Add(this); }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string n) {
			return children.FirstOrDefault(c => c.gameObject.name == n);
		}

		public bool IsChildOf(Transform other) {
			return up != null && (up == other || up.IsChildOf(other));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = System.Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			System.Numerics.Quaternion q = System.Numerics.Quaternion.Slerp(new System.Numerics.Quaternion(a.x, a.y, a.z, a.w),
				new System.Numerics.Quaternion(b.x, b.y, b.z, b.w), System.Math.Clamp(t, 0f, 1f));
			return new Quaternion(q.X, q.Y, q.Z, q.W);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Each frame lasts exactly 1/30 second scaled by timeScale here, whereas Unity's deltaTime
		/// follows real frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return key == Engine.key;
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public void SetBool(string flag, bool value) {
			if (GetBool(flag) != value) Engine.Show(gameObject.name + " animator " + flag + " " + value);
			flags[flag] = value;
		}

		public bool GetBool(string flag) {
			return flags.TryGetValue(flag, out bool value) && value;
		}
	}

	public class AudioSource : Behaviour {
		public void Play() {
			Engine.Show(gameObject.name + " plays");
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public static class Resources {
		public static Object Load(string path, System.Type systemTypeInstance) {
			// Always returns an empty object named after the path, never null; Unity returns null
			// for a missing asset.
			GameObject placeholder = new GameObject(path);
			Engine.Objects.Remove(placeholder);
			return placeholder;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			MonoBehaviour.print(message);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			if (Engine.levels.Contains(name)) Engine.pending = name;
			else Engine.Show("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}

		public static void LoadLevel(int index) {
			LoadLevel(Engine.levels[index]);
		}

		public static void Quit() {
			Engine.quit = true;
			Engine.Show("Quit");
		}

		public static void OpenURL(string url) {
			Engine.Show("Open " + url);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Keys and ints are kept in a text file in the working directory and written on every
		/// SetInt. Unity saves to the platform store on quit or on PlayerPrefs.Save.
		/// </summary>
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				return prefs ??= !System.IO.File.Exists(File) ? new Dictionary<string, int>()
					: System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Prefs.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Prefs[key] = value;
			System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll() {
			Prefs.Clear();
			System.IO.File.Delete(File);
		}
	}

	/// <summary>The host's side of the engine: the build's scene list, scene loading, the frame loop and the screen.</summary>
	public static class Engine {
		public const float FrameTime = 1f / 30;
		public static string[] levels = new string[0];
		public static System.Action<string> builder;
		public static KeyCode key;
		public static bool quit, building;
		internal static string pending;
		internal static double time;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Call> Invokes = new List<Call>();

		internal class Call {
			public MonoBehaviour behaviour;
			public string method;
			public double due;
			public float repeat;
		}

		public static void Show(string line) {
			if (!building) System.Console.WriteLine(line);
		}

		public static void Load(string name) {
			pending = null;
			Objects.Clear();
			Invokes.Clear();
			Application.loadedLevel = System.Array.IndexOf(levels, name);
			Application.loadedLevelName = name;
			building = true;
			builder(name);
			building = false;
			Show("Scene " + name + " loaded");
			foreach (GameObject go in Objects.ToList()) Awaken(go);
		}

		public static void Frame() {
			if (pending != null) Load(pending);
			time += Time.deltaTime;
			List<MonoBehaviour> starting;
			while ((starting = Running().Where(b => !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour b in starting) { b.started = true; Send(b, "Start"); }
			}
			foreach (MonoBehaviour b in Running().ToList()) if (Objects.Contains(b.gameObject)) Send(b, "Update");
			foreach (Call c in Invokes.Where(c => c.due <= time).OrderBy(c => c.due).ToList()) {
				if (!Invokes.Contains(c)) continue;
				if (c.repeat < 0) Invokes.Remove(c); else c.due += c.repeat;
				Send(c.behaviour, c.method);
			}
			key = KeyCode.None;
		}

		static IEnumerable<MonoBehaviour> Running() {
			return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled);
		}

		internal static void Awaken(GameObject go) {
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) { b.awoken = true; Send(b, "Awake"); }
			foreach (GameObject child in Objects.Where(g => g.transform.parent == go.transform).ToList()) Awaken(child);
		}

		/// <summary>Calls a script's method by name, private ones too, as Unity's messages do; an exception is printed, and the game goes on.</summary>
		public static bool Send(Component target, string method, params object[] args) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Show(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
			return true;
		}

		public static GameObject Named(string name) {
			return GameObject.Find(name) ?? Objects.FirstOrDefault(g => g.name == name);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount;
	}

	public class Text : Behaviour {
		string shown = "";
		public string text {
			get { return shown; }
			set { if (shown != value) Engine.Show(gameObject.name + ": " + value); shown = value; }
		}
	}
}
