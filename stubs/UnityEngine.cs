// Stand-in for the Unity engine (UnityEngine): the members the game's scripts call, behaving as Unity does;
// no renderer, physics or editor. The loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed, doomed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Engine.Destroy(o, 0); }
		public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
		/// <summary>
		/// Only a GameObject can be cloned here: passing a component throws InvalidCastException,
		/// while Unity clones a component together with its whole object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
			go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type transformType = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)Activator.CreateInstance(transformType);
			Attach(transform);
			Engine.Register(this);
			foreach (Type t in types) if (t != transformType) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.Changed(this, was);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && Engine.building != null) Engine.building.Add(b);
			else if (b != null && activeInHierarchy) { Engine.Wake(b); if (!b.destroyed && b.enabled) Engine.Send(b, "OnEnable"); }
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartRoutine(this, methodName); }
		// Stops only coroutines that were started by method name.
		public void StopCoroutine(string methodName) { Engine.StopRoutine(this, methodName); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 position
		{
			// Parent offsets simply add up: rotation and scale are not modelled, unlike Unity's
			// Transform.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			Engine.Changed(gameObject, was);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Plain independent fields: setting one updates neither the others nor the position, as
		/// Unity's layout would.
		/// </summary>
		public Vector2 anchoredPosition, sizeDelta, offsetMin, offsetMax;
	}

	public sealed class Coroutine { }
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Not a Unity member: Play only records the state name here for tests to read, and no
		/// state runs.
		/// </summary>
		public string lastPlayed;
		public void Play(string stateName) { lastPlayed = stateName; }
		// No state machine here: a trigger drives nothing.
		public void SetTrigger(int id) { }
	}

	public class AnimationCurve
	{
		readonly float t0, v0, t1, v1;
		AnimationCurve(float t0, float v0, float t1, float v1) { this.t0 = t0; this.v0 = v0; this.t1 = t1; this.v1 = v1; }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(timeStart, valueStart, timeEnd, valueEnd);
		}
		internal float length { get { return t1; } }
		public float Evaluate(float time)
		{
			if (time <= t0 || t1 <= t0) return time <= t0 ? v0 : v1;
			return time >= t1 ? v1 : v0 + (v1 - v0) * (time - t0) / (t1 - t0);
		}
	}

	public class AnimationClip : Object
	{
		internal readonly List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			// relativePath is ignored, so every curve drives the Animation's own object rather
			// than the child Unity would find at that path; Sample applies only the three
			// localPosition axes and m_Enabled.
			curves.Add(new KeyValuePair<string, AnimationCurve>(type.Name + "." + propertyName, curve));
		}
		internal float length { get { return curves.Count == 0 ? 0 : curves.Max(c => c.Value.length); } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		int startFrame;
		public string lastPlayed;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string clipName) { AnimationClip c; return clips.TryGetValue(clipName, out c) ? c : null; }
		public void RemoveClip(string clipName) { clips.Remove(clipName); }
		public int GetClipCount() { return clips.Count; }
		public bool Play(string clipName)
		{
			AnimationClip c = GetClip(clipName);
			if (c == null) return false;
			playing = c;
			lastPlayed = clipName;
			startFrame = Engine.frame;
			if (!Engine.animations.Contains(this)) Engine.animations.Add(this);
			return true;
		}

		// Evaluates the playing clip's curves at this frame's time, until its last key.
		internal void Sample()
		{
			if (destroyed || !enabled || !gameObject.activeInHierarchy) { Engine.animations.Remove(this); return; }
			float t = (Engine.frame - startFrame) * Engine.Step;
			if (t >= playing.length - 1e-4f) t = playing.length; // the last sample is at the clip's end, as in Unity
			foreach (KeyValuePair<string, AnimationCurve> c in playing.curves)
			{
				float v = c.Value.Evaluate(t);
				Vector3 p = transform.localPosition;
				switch (c.Key)
				{
					case "Transform.localPosition.x": p.x = v; break;
					case "Transform.localPosition.y": p.y = v; break;
					case "Transform.localPosition.z": p.z = v; break;
					case "Animation.m_Enabled": enabled = v != 0; break;
				}
				transform.localPosition = p;
			}
			if (t >= playing.length - 1e-4f) Engine.animations.Remove(this);
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		public bool mute;
		public AudioClip clip;
		/// <summary>
		/// Not a Unity member: PlayOneShot only records its clip here and plays nothing.
		/// </summary>
		public AudioClip lastOneShot;
		public bool isPlaying { get { return playing && !paused; } }
		public void Play() { playing = true; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class Resources
	{
		// Reads Resources/<path>.txt beside the program.
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Any type other than TextAsset yields null here, while Unity loads every asset kind
			// placed under Resources.
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
			return (T)(Object)new TextAsset(File.ReadAllText(file));
		}
	}

	// In memory: a run of the game starts with nothing saved.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> data = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return data.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { data[key] = value; }
		public static void DeleteAll() { data.Clear(); }
	}

	public static class Application
	{
		/// <summary>
		/// A settable field, computed once from the host's network interfaces, so tests can change
		/// it; Unity's is a read-only property, and this one never starts as carrier data.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
			n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static int loadedLevel { get { return Engine.level; } }
		public static void LoadLevel(string name) { Engine.pending = name; }
		// Prints and keeps the url; opens nothing.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); Engine.Urls.Add(url); }
		public static void Quit() { Console.WriteLine("Quit"); Engine.Quit = true; }
	}

	public static class Input
	{
		/// <summary>
		/// A settable field that starts at Unknown; in Unity it is read-only and reports the
		/// device.
		/// </summary>
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Unknown;
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Time
	{
		/// <summary>
		/// The same fixed step every frame, unlike Unity, where it is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return Engine.Step; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public enum KeyCode { None, Escape, Return, Space }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	// Declared only: the game never downloads anything.
	public class WWW { }
}
