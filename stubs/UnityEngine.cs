// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, with the
// host behaviour they rely on (Awake, Start, Update, Invoke, Instantiate, raycasts, PlayerPrefs).
// It is not Unity: no rendering, no physics beyond box colliders hit along a camera's ray.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			// Only a GameObject can be cloned, since any other Object fails this cast, whereas
			// Unity also clones a component's object and returns the copied component.
			GameObject copy = ((GameObject)original).CloneTree(null, map);
			foreach (object o in map.Values) if (o is Component) ((Component)o).Remap(map);
			copy.transform.position = position;
			copy.transform.eulerAngles = rotation.eulerAngles;
			copy.WakeUp();
			return copy;
		}

		/// <summary>
		/// Takes effect at once: the object compares equal to null and leaves Host.objects
		/// immediately, whereas Unity destroys it after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go == null) { obj.destroyed = true; ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			go.transform.SetParent(null);
			go.DestroyTree();
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		/// <summary>
		/// Takes only a GameObject here, whereas Unity also accepts a component and keeps that
		/// component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool asset;
		internal bool keepOnLoad;

		public GameObject() : this("GameObject") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfValue || IsAsset) return false;
				return transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			}
		}
		internal bool IsAsset { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject.asset; } }

		/// <summary>
		/// Activation here only runs Awake on components not yet awoken, whereas Unity also calls
		/// OnEnable, and OnDisable when deactivating.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelfValue = value;
			if (value) WakeUp();
		}

		internal void WakeUp()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) c.CallAwake();
			foreach (Transform t in transform.children.ToArray()) t.gameObject.WakeUp();
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			if (c is Transform)
			{
				Transform old = transform;
				Transform t = c as Transform;
				t.children = old.children;
				foreach (Transform ch in t.children) ch.parent = t;
				if (old.parent != null) { old.parent.children[old.parent.children.IndexOf(old)] = t; t.parent = old.parent; }
				components.Remove(old);
				transform = t;
			}
			components.Add(c);
			if (activeInHierarchy) c.CallAwake();
			return c;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.activeSelfValue = activeSelfValue;
			copy.components.Clear();
			map[this] = copy;
			foreach (Component c in components)
			{
				Component cc = c.Clone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
				if (c == transform) copy.transform = (Transform)cc;
			}
			copy.transform.parent = parent;
			copy.transform.children = new List<Transform>();
			if (parent != null) parent.children.Add(copy.transform);
			foreach (Transform ch in transform.children) ch.gameObject.CloneTree(copy.transform, map);
			return copy;
		}

		internal void DestroyTree()
		{
			destroyed = true;
			Host.objects.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyTree();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		internal int awakeIndex;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		internal Component Clone()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = false;
			c.started = false;
			return c;
		}

		internal void Remap(Dictionary<object, object> map)
		{
			for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v != null && map.ContainsKey(v)) f.SetValue(this, map[v]);
				}
			}
		}

		internal void CallAwake()
		{
			if (awoken) return;
			awoken = true;
			awakeIndex = ++Host.awakeCounter;
			Host.Call(this, "Awake");
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Invocation { time = Time.timeSinceLevelLoad + time, owner = this, method = methodName });
		}

		public bool IsInvoking(string methodName)
		{
			return Host.invokes.Exists(delegate (Invocation i) { return i.owner == this && i.method == methodName; });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(delegate (Invocation i) { return i.owner == this && i.method == methodName; });
		}
	}

	/// <summary>A method that Invoke calls later.</summary>
	internal class Invocation
	{
		public float time;
		public MonoBehaviour owner;
		public string method;
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			// World position is the sum of local offsets up the parent chain; unlike Unity, parent
			// rotation and scale are not applied.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Quaternion localRotation { get { return new Quaternion(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			gameObject.WakeUp();
		}

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			// Turns only about the y axis, pointing z toward the target in the xz plane, whereas
			// Unity's LookAt also tilts up or down toward it.
			eulerAngles = new Vector3(0f, (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI), 0f);
		}
	}

	public class RectTransform : Transform { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0f ? this / m : zero; } }
		public void Set(float nx, float ny, float nz) { x = nx; y = ny; z = nz; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public Quaternion(Vector3 euler) { eulerAngles = euler; }
		public static Quaternion identity { get { return new Quaternion(Vector3.zero); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(new Vector3(x, y, z)); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public static class Mathf
	{
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp(float v, float min, float max) { return Math.Min(Math.Max(v, min), max); }
		public static int Clamp(int v, int min, int max) { return Math.Min(Math.Max(v, min), max); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random
	{
		public static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Time
	{
		public static float timeSinceLevelLoad;
		public static float deltaTime;
		public static float realtimeSinceStartup;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public TouchPhase phase;
		public Vector3 position;
	}
	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		internal static bool down, held, up;
		internal static KeyCode key;
		/// <summary>
		/// The button number is ignored: every button reads the one simulated mouse state.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>A camera looking along +z; a screen pixel is pixelSize world units across.</summary>
	public class Camera : Behaviour
	{
		public float pixelSize = 0.1f;
		public static int screenWidth = 800, screenHeight = 600;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 o = transform.position;
			return new Vector3(o.x + (p.x - screenWidth / 2) * pixelSize, o.y + (p.y - screenHeight / 2) * pixelSize, o.z + p.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), new Vector3(0f, 0f, 1f)); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 o = transform.position;
			return new Vector3((w.x - o.x) / pixelSize + screenWidth / 2, (w.y - o.y) / pixelSize + screenHeight / 2, w.z - o.z);
		}
	}

	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}
	public class BoxCollider : Collider { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue); }

		/// <summary>Nearest box collider (axis aligned) of an active object along a ray that runs along +z.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject go in Host.objects.ToArray())
			{
				Collider c = go.GetComponent<Collider>();
				if (c == null || !go.activeInHierarchy) continue;
				Vector3 center = go.transform.position + c.center;
				Vector3 half = c.size / 2f;
				// Only the origin is tested and the direction is read as +z whatever it holds. A
				// box the origin starts inside is hit at distance 0, which Unity's Raycast does
				// not report.
				if (Math.Abs(ray.origin.x - center.x) > half.x || Math.Abs(ray.origin.y - center.y) > half.y) continue;
				float d = center.z - half.z - ray.origin.z;
				if (d < 0f) d = 0f;
				if (center.z + half.z < ray.origin.z || d > best) continue;
				best = d;
				hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	public class Animator : Behaviour
	{
		public string state = "Idle";
		public void Play(string stateName) { state = stateName; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>Sound goes to the host's log: "sound NAME" for effects, "music NAME" and "music stop".</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void PlayOneShot(AudioClip c) { Debug.Log("sound " + c.name); }
		public void Play() { Debug.Log("music " + clip.name); }
		public void Stop() { Debug.Log("music stop"); }
	}

	/// <summary>Art is missing: every load gives a blank placeholder; a model carries an Animator.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load<GameObject>(path); }
		public static T Load<T>(string path) where T : Object, new()
		{
			// Never null here, whereas Unity's Resources.Load gives null when no asset is at the
			// path.
			if (typeof(T) == typeof(GameObject))
			{
				GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				go.asset = true;
				go.AddComponent<Animator>();
				return go as T;
			}
			T o = new T();
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			return o;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName = "City";
		public static void OpenURL(string url) { Debug.Log("url " + url); }
		public static void LoadLevel(string level) { Host.levelToLoad = level; }
	}

	/// <summary>Kept in prefs.json in the folder that CITY_STATE_DIR names (the working folder when unset).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		public static string FilePath { get { return Path.Combine(Host.StateDir, "prefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Host.StateDir);
			// Every set rewrites prefs.json at once, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllText(FilePath, Newtonsoft.Json.JsonConvert.SerializeObject(Values));
		}
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here on ToString, whereas Unity logs it as "Null".
		/// </summary>
		public static void Log(object message) { Host.log.Add(message.ToString()); }
	}

	public class UnityException : Exception { }

	public class HideInInspectorAttribute : Attribute { }

	/// <summary>The game services platform: a plain local sign-in that completes on the next frame.</summary>
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		/// <summary>Only a signed-in player's progress is reported; otherwise the answer is false.</summary>
		public static void ReportProgress(string id, double progress, Action<bool> callback)
		{
			if (localUser.authenticated) Debug.Log("achievement " + id);
			if (callback != null) callback(localUser.authenticated);
		}
		public static void ShowAchievementsUI() { Debug.Log("achievements shown"); }
		public static void ShowLeaderboardUI() { Debug.Log("leaderboard shown"); }
	}

	public class LocalUser
	{
		public bool authenticated;
		public string id = string.Empty;
		public void Authenticate(Action<bool> callback)
		{
			Host.later.Add(delegate () { authenticated = true; id = "local-player"; Debug.Log("signed in " + id); callback(true); });
		}
	}
}
