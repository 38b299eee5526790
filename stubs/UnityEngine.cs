/* Stand-in for the Unity engine: the members that the game's scripts call, doing their work in plain
 * .NET, and the engine's frame loop. The real engine can't run here; host/ builds the scenes in code
 * and drives the frames through the Engine class at the end of this file. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/* False for null and for an object that was destroyed with its scene. */
		public static implicit operator bool (Object value) {
			return (object)value != null && !value.destroyed;
		}

		/* Makes a new object in the loaded scene with its own copy of each component; its scripts
		 * get Awake at once and Start before their first Update. */
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.transform.position = position;
			foreach (Component component in source.components.Skip(1)) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.name = copy.name;
				MonoBehaviour script = clone as MonoBehaviour;
				if (script != null) { script.awoken = script.started = false; }
				copy.components.Add(clone);
			}
			Engine.Wake();
			return copy;
		}

		public static T[] FindObjectsOfType<T> () {
			return Engine.Scripts<T>();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			Engine.Wake();
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			Engine.Wake();
			return component;
		}

		/* Calls the method of that name, private ones too, on every script of this object. */
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
				script.Call(methodName);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where(found => found.tag == tag && found.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/* Runs the routine to its first yield now, and on from there in the frames that follow. */
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(coroutine)) { Engine.coroutines.Add(coroutine); }
			return coroutine;
		}

		/* A message found by name; an IEnumerator one, such as Start, runs as a coroutine. A script's
		 * exception is logged and the frame goes on, as in the engine. */
		internal void Call (string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) { return; }
			try {
				IEnumerator routine = method.Invoke(this, null) as IEnumerator;
				if (routine != null) { StartCoroutine(routine); }
			}
			catch (TargetInvocationException exception) {
				Debug.Log(exception.InnerException);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		private Transform _parent;
		private readonly List<Transform> _children = new List<Transform>();

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) { _parent._children.Remove(this); }
				_parent = value;
				if (value != null) { value._children.Add(this); }
			}
		}

		public int childCount { get { return _children.Count; } }

		public Transform FindChild (string name) {
			return _children.FirstOrDefault(child => child.name == name);
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public class TextAsset : Object {
		public string text;
	}

	public class CharacterController : Component {
		public float radius = 0.5f;
		public float height = 2;
	}

	public class AudioListener : Behaviour {
		public static bool pause;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public enum KeyCode { Escape }

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Mathf {
		public static int FloorToInt (float value) {
			return (int)Math.Floor(value);
		}

		public static float Round (float value) {
			return (float)Math.Round(value);
		}
	}

	public static class Random {
		private static readonly System.Random _generator = new System.Random();

		/* max is left out; min when max <= min. */
		public static int Range (int min, int max) {
			return max <= min ? min : _generator.Next(min, max);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		internal static float now, levelLoaded;
		internal static int frame;

		/* Scaled seconds since the scene was loaded. */
		public static float timeSinceLevelLoad { get { return now - levelLoaded; } }
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetKey (KeyCode key) {
			return pressed.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return pressed.Contains(key);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
	}

	public class WaitForSeconds {
		internal readonly float until;

		public WaitForSeconds (float seconds) {
			until = Time.now + seconds;
		}
	}

	public class AsyncOperation {
		public float progress;
		public bool isDone;
		internal int level;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get { return Engine.scenes[loadedLevel].Key; } }

		public static void LoadLevel (int index) {
			LoadLevelAsync(index);
		}

		public static void LoadLevel (string name) {
			LoadLevelAsync(name);
		}

		public static AsyncOperation LoadLevelAsync (string name) {
			return LoadLevelAsync(Engine.scenes.FindIndex(scene => scene.Key == name));
		}

		/* The scene loads at the end of the current frame. */
		public static AsyncOperation LoadLevelAsync (int index) {
			return Engine.pendingLoad = new AsyncOperation { level = index };
		}

		public static void OpenURL (string url) {
			Console.WriteLine("Opening the address " + url);
		}

		public static void Quit () {
			foreach (MonoBehaviour script in Engine.Scripts<MonoBehaviour>()) {
				script.Call("OnApplicationQuit");
			}
			Engine.HasQuit = true;
		}
	}

	public static class Resources {
		/* A prefab that the host registered, else a text file of the Resources folder beside the
		 * program, named without its extension. */
		public static Object Load (string path) {
			GameObject prefab;
			if (Engine.prefabs.TryGetValue(path, out prefab)) { return prefab; }
			string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
			return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) };
		}

		public static T Load<T> (string path) where T : Object {
			return Load(path) as T;
		}
	}

	/* Kept in a file, so that the values last from one run to the next. */
	public static class PlayerPrefs {
		/* The stand-in's own: the file the values are kept in. */
		public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HuntingGame", "PlayerPrefs.txt");

		private static Dictionary<string, int> Read () {
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(FilePath)) {
				foreach (string[] pair in File.ReadAllLines(FilePath).Select(line => line.Split('\t'))) {
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
			return values;
		}

		private static void Write (Dictionary<string, int> values) {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "\t" + pair.Value));
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> values = Read();
			values[key] = value;
			Write(values);
		}

		/* 0 for a missing key. */
		public static int GetInt (string key) {
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static bool HasKey (string key) {
			return Read().ContainsKey(key);
		}

		public static void DeleteKey (string key) {
			Dictionary<string, int> values = Read();
			values.Remove(key);
			Write(values);
		}
	}

	/* The stand-in's own, for the host: what the real engine takes from its scene files and its
	 * player loop. */
	public static class Engine {
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static AsyncOperation pendingLoad;
		private static bool _loading;

		public static bool HasQuit { get; internal set; }

		/* The loaded scene's objects, in the order they were made. */
		public static GameObject[] Objects { get { return objects.ToArray(); } }

		/* A fresh engine with no scenes. */
		public static void Reset () {
			scenes.Clear();
			objects.Clear();
			prefabs.Clear();
			coroutines.Clear();
			Input.pressed.Clear();
			pendingLoad = null;
			HasQuit = false;
			Time.now = Time.levelLoaded = Time.frame = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
		}

		/* The next scene in build order; build makes its objects. */
		public static void AddScene (string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/* Takes the object out of the scene; Resources.Load<GameObject>(its name) gives it. */
		public static void AddPrefab (GameObject prefab) {
			objects.Remove(prefab);
			prefabs[prefab.name] = prefab;
		}

		/* Holds the key down for the next frame. */
		public static void Press (KeyCode key) {
			Input.pressed.Add(key);
		}

		/* One frame of that many unscaled seconds. */
		public static void Frame (float seconds) {
			Time.frame++;
			Time.now += seconds * Time.timeScale;
			foreach (MonoBehaviour script in Scripts<MonoBehaviour>()) {
				if (script.awoken && !script.started && script.enabled && script.gameObject.activeInHierarchy) {
					script.started = true;
					script.Call("Start");
				}
			}
			foreach (MonoBehaviour script in Scripts<MonoBehaviour>()) {
				if (script.started && script.enabled && script.gameObject.activeInHierarchy) { script.Call("Update"); }
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (!coroutine.owner.gameObject.activeInHierarchy || (Ready(coroutine) && !Step(coroutine))) {
					coroutines.Remove(coroutine);
				}
			}
			Input.pressed.Clear();
			if (pendingLoad != null) { Load(); }
		}

		internal static T[] Scripts<T> () {
			return objects.Where(found => found.activeInHierarchy).SelectMany(found => found.components.OfType<T>()).ToArray();
		}

		/* Awake for each script whose object is active and that has had none. */
		internal static void Wake () {
			if (_loading) { return; }
			foreach (MonoBehaviour script in Scripts<MonoBehaviour>()) {
				if (!script.awoken) {
					script.awoken = true;
					script.Call("Awake");
				}
			}
		}

		/* Runs a coroutine to its next yield; false once it has ended. */
		internal static bool Step (Coroutine coroutine) {
			try {
				if (!coroutine.routine.MoveNext()) { return false; }
			}
			catch (Exception exception) {
				Debug.Log(exception);
				return false;
			}
			coroutine.wait = coroutine.routine.Current;
			coroutine.frame = Time.frame;
			return true;
		}

		private static bool Ready (Coroutine coroutine) {
			WaitForSeconds delay = coroutine.wait as WaitForSeconds;
			AsyncOperation load = coroutine.wait as AsyncOperation;
			if (delay != null) { return Time.now >= delay.until; }
			if (load != null) { return load.isDone; }
			return Time.frame > coroutine.frame;
		}

		private static void Load () {
			AsyncOperation operation = pendingLoad;
			pendingLoad = null;
			foreach (GameObject old in objects) {
				old.destroyed = true;
				old.components.ForEach(component => component.destroyed = true);
			}
			objects.Clear();
			coroutines.Clear();
			Application.loadedLevel = operation.level;
			Time.levelLoaded = Time.now;
			_loading = true;
			scenes[operation.level].Value();
			_loading = false;
			operation.progress = 1;
			operation.isDone = true;
			Wake();
		}
	}
}
