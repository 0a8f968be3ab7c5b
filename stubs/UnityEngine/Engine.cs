// Stand-in for the Unity engine (a whole engine is not rebuilt): the scene, the frame loop and the
// host's handle, Engine, which is this stand-in's own and not Unity's.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle: runs one frame at a time, with the input the host set for it, and keeps
	/// what that frame drew.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector2? tap;
		/// <summary>What the host does in the next step after Start, where input events are handled.</summary>
		public static System.Action input;
		public static readonly List<string> drawn = new List<string>();
		public static GameObject selected;
		public static bool quit;

		internal static readonly List<Component> fresh = new List<Component>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<(MonoBehaviour behaviour, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		static System.Action<int> builder;

		/// <summary>
		/// Clears the scene and the saved prefs, then has build lay out scene 0; LoadLevel calls it
		/// for the others.
		/// </summary>
		public static void Begin(System.Action<int> build)
		{
			foreach (GameObject go in objects.ToArray()) go.Remove();
			fresh.Clear();
			doomed.Clear();
			invokes.Clear();
			PlayerPrefs.prefs.Clear();
			quit = false;
			Application.loadedLevel = 0;
			Application.pending = -1;
			builder = build;
			build(0);
		}

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			Component[] born = fresh.ToArray();
			fresh.Clear();
			// Here Awake is held until the start of the next step, while Unity calls it as the
			// component is added. Fields set just after AddComponent are therefore already in
			// place when Awake runs.
			foreach (Component c in born) if (c) Send(c, "Awake");
			foreach (Component c in born) if (c) { Send(c, "Start"); c.started = true; }
			input?.Invoke();
			foreach (Behaviour b in Live()) Send(b, "Update");
			foreach (var call in invokes.ToArray())
			{
				if (call.time > Time.now + 1e-6) continue;
				invokes.Remove(call);
				if (call.behaviour) Send(call.behaviour, call.method);
			}
			foreach (Behaviour b in Live()) Send(b, "LateUpdate");
			drawn.Clear();
			foreach (Behaviour b in Live())
			{
				GUI.matrix = Matrix4x4.identity;
				Send(b, "OnGUI");
			}
			if (selected) selected.SendMessage("OnDrawGizmosSelected");
			foreach (Object o in doomed)
			{
				if (o is GameObject go) go.Remove();
				else if (o is Component c && c.gameObject.components.Remove(c)) c.destroyed = true;
			}
			doomed.Clear();
			if (Application.pending >= 0)
			{
				foreach (GameObject go in objects.ToArray()) if (!go.kept) go.Remove();
				Application.loadedLevel = Application.pending;
				Application.pending = -1;
				builder(Application.loadedLevel);
			}
			Application.isLoadingLevel = false;
			keys.Clear();
			touches = new Touch[0];
			tap = null;
			input = null;
		}

		static IEnumerable<Behaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && b.enabled && b.started && b) yield return b;
		}

		/// <summary>Calls a message by name, public or private, as Unity does.</summary>
		internal static void Send(Component c, string name)
		{
			System.Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (System.Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				methods[(type, name)] = method;
			}
			method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object obj) => Engine.doomed.Add(obj);

		/// <summary>
		/// Only a GameObject is accepted. A component throws InvalidCastException here, while Unity
		/// keeps that component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>Copies a GameObject and its components, not its children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// Each component is a shallow copy, so arrays and lists stay shared with the
				// original, unlike Unity's copy.
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.started = false;
				copy.Attach(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Unlike Unity, which skips inactive objects and reads '/' as a path, this matches the
		/// plain name on any object.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(go => go.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.name = name;
			components.Add(c);
			if (c is Behaviour) Engine.fresh.Add(c);
		}

		public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;

		public Component GetComponent(System.Type type) => components.Find(type.IsInstanceOfType);

		public T[] GetComponents<T>() where T : Component => components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();

		/// <summary>This object's components first, then its descendants'.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName);
		}

		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();

		internal void Remove()
		{
			if (destroyed) return;
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
			transform.parent?.children.Remove(transform);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.now + time));
	}

	/// <summary>World values come from the parent's position and rotation; scale is kept, not applied.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;

		public Transform parent
		{
			get => mParent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// The parent's scale is not applied, unlike Unity, so children of a scaled parent sit
			// elsewhere.
			get => mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition;
			set => localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
		}

		public Quaternion rotation
		{
			get => mParent == null ? localRotation : mParent.rotation * localRotation;
			set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
	}

	public static class Application
	{
		public static int loadedLevel;
		public static int levelCount;
		public static bool isLoadingLevel;
		public static int targetFrameRate;
		internal static int pending = -1;

		public static void LoadLevel(int index)
		{
			if (index >= levelCount)
			{
				Debug.LogWarning("Level " + index + " couldn't be loaded");
				return;
			}
			isLoadingLevel = true;
			pending = index;
		}

		public static void OpenURL(string url) => System.Console.WriteLine("OpenURL " + url);

		public static void Quit()
		{
			System.Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		internal static double now;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key) => prefs.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static bool lockCursor, showCursor = true;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static int touchCount => Engine.touches.Length;
		public static Touch GetTouch(int index) => Engine.touches[index];
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
		/// <summary>
		/// Behaves as GetKey, not Unity's first-frame-only test. Since keys clear after each step,
		/// one key command still gives one true.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Debug
	{
		public static void LogWarning(object message) => System.Console.WriteLine(message);
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute { }

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
