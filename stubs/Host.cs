// Stand-in for the Unity player loop: the host's own API (not Unity's) that steps frames, feeds the
// mouse and keys, loads levels and reads what the screen shows, for the example and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.05f;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> log = new List<string>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Action> later = new List<Action>();
		internal static string levelToLoad;
		internal static int awakeCounter;
		/// <summary>Builds a level's objects, as the engine loads a scene.</summary>
		public static Action<string> buildLevel;

		public static string StateDir
		{
			get { string d = Environment.GetEnvironmentVariable("CITY_STATE_DIR"); return string.IsNullOrEmpty(d) ? "." : d; }
		}

		/// <summary>A prefab: kept out of the scene until instantiated.</summary>
		public static GameObject Asset(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		internal static void Call(object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(target, null);
		}

		/// <summary>Clears everything: the next start is a new run of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyTree();
			objects.Clear();
			invokes.Clear();
			later.Clear();
			log.Clear();
			levelToLoad = null;
			Time.timeSinceLevelLoad = 0f;
			Time.realtimeSinceStartup = 0f;
			PlayerPrefs.Reload();
			Social.localUser = new LocalUser();
		}

		public static void LoadLevel(string level)
		{
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) go.DestroyTree();
			invokes.Clear();
			Time.timeSinceLevelLoad = 0f;
			Application.loadedLevelName = level;
			buildLevel(level);
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime;
			Time.timeSinceLevelLoad += FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			foreach (Action a in later.ToArray()) { later.Remove(a); a(); }
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) live.Add((MonoBehaviour)c);
			List<MonoBehaviour> starting = new List<MonoBehaviour>(live);
			starting.Sort(delegate (MonoBehaviour a, MonoBehaviour b) { return a.awakeIndex.CompareTo(b.awakeIndex); });
			foreach (MonoBehaviour b in starting)
				if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Invocation i in invokes.ToArray())
				if (i.time <= Time.timeSinceLevelLoad) { invokes.Remove(i); if (i.owner.gameObject != null) Call(i.owner, i.method); }
			Input.down = false;
			Input.up = false;
			Input.key = KeyCode.None;
			if (levelToLoad != null) LoadLevel(levelToLoad);
		}

		public static void Wait(float seconds)
		{
			for (float t = 0f; t < seconds - 0.0001f; t += FrameTime) Frame();
		}

		public static void Press(Vector3 screen) { Input.mousePosition = screen; Input.down = true; Input.held = true; Frame(); }
		public static void MoveTo(Vector3 screen) { Input.mousePosition = screen; Frame(); }
		public static void Release(Vector3 screen) { Input.mousePosition = screen; Input.held = false; Input.up = true; Frame(); }
		public static void Tap(Vector3 screen) { Press(screen); Release(screen); }
		public static void Key(KeyCode k) { Input.key = k; Frame(); }

		/// <summary>The first active object whose name starts with the given text.</summary>
		public static GameObject Find(string prefix)
		{
			foreach (GameObject go in objects)
				if (go.activeInHierarchy && go.name.StartsWith(prefix)) return go;
			return null;
		}

		/// <summary>Where an object stands on the screen of the main camera.</summary>
		public static Vector3 ScreenPoint(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

		/// <summary>
		/// Presses the active button wired to Type.Method (with its argument, if any): refused when it
		/// is not interactable. A handler that no button is wired to is called on an active component.
		/// Returns what happened.
		/// </summary>
		public static string Click(string type, string method, int? argument)
		{
			bool wired = false;
			foreach (GameObject go in objects.ToArray())
			{
				Button b = go.GetComponent<Button>();
				if (b == null || b.target == null || b.target.GetType().Name != type || b.method != method) continue;
				wired = true;
				if (!go.activeInHierarchy || (argument != null && !Equals(b.argument, argument))) continue;
				if (!b.interactable) return "not interactable";
				return Invoke(b.target, method, b.argument);
			}
			if (wired) return "no active button for " + type + "." + method;
			foreach (MonoBehaviour c in Components<MonoBehaviour>())
				if (c.GetType().Name == type) return Invoke(c, method, argument);
			return "no active " + type;
		}

		static string Invoke(Component target, string method, int? argument)
		{
			MethodInfo m = target.GetType().GetMethod(method);
			if (m == null) return "no handler " + method;
			m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument.Value });
			return "clicked";
		}

		public static List<T> Components<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T) found.Add((T)c);
			return found;
		}

		/// <summary>The active texts by object name and the buttons that are not interactable.</summary>
		public static List<string> Screen()
		{
			List<string> lines = new List<string>();
			foreach (Text t in Components<Text>())
				if (!string.IsNullOrEmpty(t.text)) lines.Add(PathOf(t) + ": " + t.text.Replace("\n", " "));
			foreach (Button b in Components<Button>())
				if (!b.interactable) lines.Add(PathOf(b) + " (not interactable)");
			return lines;
		}

		static string PathOf(Component c)
		{
			Transform p = c.transform.parent;
			return (p == null ? string.Empty : p.gameObject.name + "/") + c.gameObject.name;
		}

		public static List<string> TakeLog()
		{
			List<string> l = new List<string>(log);
			log.Clear();
			return l;
		}
	}
}
