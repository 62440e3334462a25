// Stand-in for the Unity engine's player loop (not the real engine): scenes built by the host's
// registered builders, frames of 0.02 s of scaled time, touches, saved preferences and the log.
// Host is the small entry that the host program and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending
		{
			public MonoBehaviour script;
			public string method;
			public IEnumerator routine;
			public float due;
			public bool nextFrame;
		}

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Touch> fingers = new List<Touch>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Pending> coroutines = new List<Pending>();
		internal static string sceneToLoad;
		internal static bool inFrame;

		public const float FrameTime = 0.02f;

		/// <summary>Registers the builder that Application.LoadLevel(scene) runs.</summary>
		public static void Register(string scene, Action builder) { builders[scene] = builder; }

		internal static bool Has(string scene) { return builders.ContainsKey(scene); }

		internal static void Add(GameObject g) { objects.Add(g); }

		/// <summary>The loaded scene's objects, each root followed by its children.</summary>
		public static List<GameObject> Hierarchy()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in objects)
				if (g.transform.parent == null) AddTree(g.transform, list);
			return list;
		}

		static void AddTree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			for (int i = 0; i < t.childCount; i++) AddTree(t.GetChild(i), list);
		}

		internal static void LoadNow(string scene)
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects = new List<GameObject>();
			behaviours = new List<MonoBehaviour>();
			invokes.Clear();
			coroutines.Clear();
			fingers.Clear();
			Application.loadedLevelName = scene;
			builders[scene]();
		}

		/// <summary>
		/// Puts finger fingerId on the screen for the next frame. Moved carries the delta from the
		/// finger's last place; after each frame a finger that began or moved stays down as Stationary
		/// until it ends.
		/// </summary>
		public static void Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			int i = fingers.FindIndex(f => f.fingerId == fingerId);
			Vector2 delta = i >= 0 && phase == TouchPhase.Moved ? position - fingers[i].position : new Vector2(0, 0);
			Touch t = new Touch { fingerId = fingerId, phase = phase, position = position, deltaPosition = delta };
			if (i >= 0) fingers[i] = t; else fingers.Add(t);
		}

		/// <summary>Runs frames as Unity's player loop does.</summary>
		public static void Frames(int count)
		{
			for (int n = 0; n < count; n++) Frame();
		}

		static void Frame()
		{
			inFrame = true;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.touches = fingers.ToArray();

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.awoken && b.gameObject.activeInHierarchy && !b.gameObject.destroyed) b.Awaken();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.Live) { b.started = true; b.Call("Start", null); }
			// FixedUpdate runs at most once a frame here, and only while timeScale is above zero;
			// Unity runs it once per fixed time step, which can be zero or several times in one
			// frame.
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");

			foreach (Pending p in invokes.ToArray()) {
				if (p.due > Time.time || !invokes.Contains(p)) continue;
				invokes.Remove(p);
				if (!p.script.gameObject.destroyed && p.script.gameObject.activeInHierarchy) p.script.Call(p.method, null);
			}
			// A coroutine whose object is inactive just waits here and resumes once the object is
			// active again, unlike Unity, which stops the coroutines of a deactivated game object.
			foreach (Pending p in coroutines.ToArray())
				if ((p.nextFrame || p.due <= Time.time) && coroutines.Contains(p) && p.script.gameObject.activeInHierarchy) Step(p);

			Each("LateUpdate");
			Each("OnGUI");

			fingers.RemoveAll(f => f.phase == TouchPhase.Ended || f.phase == TouchPhase.Canceled);
			for (int i = 0; i < fingers.Count; i++) {
				Touch f = fingers[i];
				f.phase = TouchPhase.Stationary;
				f.deltaPosition = new Vector2(0, 0);
				fingers[i] = f;
			}
			inFrame = false;
			if (sceneToLoad != null) {
				string scene = sceneToLoad;
				sceneToLoad = null;
				LoadNow(scene);
			}
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.Live) b.Call(method, null);
		}

		internal static void Step(Pending p)
		{
			bool more = false;
			Guard(() => more = p.routine.MoveNext());
			if (!more) { coroutines.Remove(p); return; }
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			p.nextFrame = wait == null;
			if (wait != null) p.due = Time.time + wait.seconds;
		}

		/// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
		internal static void Guard(Action action)
		{
			try {
				action();
			} catch (Exception e) {
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogError(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Returns the plain frame time, unlike Unity, which smooths deltaTime over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		/// <summary>
		/// Always false in this stub, unlike Unity, which reports whether the named input button is
		/// held.
		/// </summary>
		public static bool GetButton(string buttonName) { return false; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads at the end of the frame; called between frames, it loads at once.</summary>
		public static void LoadLevel(string name)
		{
			if (!Host.Has(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (Host.inFrame) Host.sceneToLoad = name;
			else Host.LoadNow(name);
		}

		public static NetworkReachability internetReachability
		{
			get
			{
				// Any available network counts as local area here, while Unity can also report
				// carrier data.
				return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing here, unlike Unity, which unloads assets that nothing refers to.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Saved to PlayerPrefs.json in the working folder on every change.</summary>
	public static class PlayerPrefs
	{
		public class Saved
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		const string FileName = "PlayerPrefs.json";
		static Saved saved;

		static Saved Prefs
		{
			get
			{
				if (saved == null)
					saved = File.Exists(FileName) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(FileName)) : new Saved();
				return saved;
			}
		}

		static void Save() { File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs)); }

		public static int GetInt(string key)
		{
			int value;
			return Prefs.ints.TryGetValue(key, out value) ? value : 0;
		}

		public static string GetString(string key)
		{
			string value;
			return Prefs.strings.TryGetValue(key, out value) ? value : "";
		}

		public static void SetInt(string key, int value) { Prefs.ints[key] = value; Prefs.strings.Remove(key); Save(); }
		public static void SetString(string key, string value) { Prefs.strings[key] = value; Prefs.ints.Remove(key); Save(); }
		public static void DeleteKey(string key) { Prefs.ints.Remove(key); Prefs.strings.Remove(key); Save(); }
		public static void DeleteAll() { saved = new Saved(); Save(); }
	}
}
