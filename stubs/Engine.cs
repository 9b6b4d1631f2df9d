// Stand-in for the Unity engine's player loop: the build list of scenes, scene loading, Awake/OnEnable/Start/Update,
// coroutines, Invoke, Animation clips and deferred Destroy, driven one frame at a time by the host (example, tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		const double Eps = 1e-4;
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		public static readonly List<string> Urls = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool Quit;

		internal static int frame, level;
		internal static double time;
		internal static string pending;
		internal static List<MonoBehaviour> building;
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Animation> animations = new List<Animation>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timed> invokes = new List<Timed>(), destroys = new List<Timed>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		class Routine { public MonoBehaviour owner; public IEnumerator e; public string name; public int frame; public double at; public bool dead; }
		class Timed { public Object target; public string method; public double at; }

		public static List<GameObject> Objects { get { return objects; } }
		public static Dictionary<string, int> Prefs { get { return PlayerPrefs.data; } }

		public static void AddScene(string name, Action build) { Scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadNow(string name)
		{
			int index = Scenes.FindIndex(s => s.Key == name);
			if (index < 0) { Console.WriteLine("Scene not in the build list: " + name); return; }
			foreach (GameObject root in objects.ToArray())
				if (root.transform.parent == null && !root.keep) DestroyNow(root);
			level = index;
			Console.WriteLine("Loaded scene: " + name);
			building = new List<MonoBehaviour>();
			try { Scenes[index].Value(); } catch (Exception e) { Report(e); }
			List<MonoBehaviour> made = building;
			building = null;
			Awaken(made);
		}

		public static void Frame()
		{
			frame++;
			// Time advances exactly Step, 0.02 s, per frame, unlike Unity, where Time.time follows
			// the real length of each frame.
			time = frame * (double)Step;
			keys = pressed;
			pressed = new HashSet<KeyCode>();
			// The screen turns with the device, and keeps its orientation while the device lies flat or is unknown.
			if (Input.deviceOrientation >= DeviceOrientation.Portrait && Input.deviceOrientation <= DeviceOrientation.LandscapeRight)
				Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.awoken && !b.started && Live(b)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.dead && r.frame <= frame && time >= r.at - Eps) Advance(r);
			routines.RemoveAll(r => r.dead);
			foreach (Timed t in Due(invokes))
				if (!t.target.destroyed) Send((MonoBehaviour)t.target, t.method);
			foreach (Animation a in animations.ToArray()) a.Sample();
			foreach (Timed t in Due(destroys)) DestroyNow(t.target);
			keys.Clear();
			if (pending != null) { string name = pending; pending = null; LoadNow(name); }
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
		}

		public static void Press(KeyCode key) { pressed.Add(key); }

		public static Component Find(Type type)
		{
			foreach (GameObject go in objects)
				if (go.activeInHierarchy && !Doomed(go))
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) return c;
			return null;
		}

		static List<Timed> Due(List<Timed> list)
		{
			List<Timed> due = list.FindAll(t => time >= t.at - Eps);
			list.RemoveAll(due.Contains);
			return due;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
			Exceptions.Add(e);
		}

		static bool Doomed(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.doomed) return true;
			return false;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && !b.doomed && b.enabled && b.gameObject.activeInHierarchy && !Doomed(b.gameObject);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void Changed(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			// Deactivation only stops coroutines here; no OnDisable is sent, unlike Unity, which
			// calls OnDisable on the deactivated behaviours.
			if (was && !now) foreach (Routine r in routines) if (!r.owner.gameObject.activeInHierarchy) r.dead = true;
			if (!was && now && building == null) Activated(go);
		}

		// The behaviours of a hierarchy that has just become active.
		static void Activated(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(go, list);
			Awaken(list);
		}

		// Awake (first time) and OnEnable for behaviours just loaded, copied or activated.
		static void Awaken(List<MonoBehaviour> list)
		{
			// All Awakes run before any OnEnable, unlike Unity, which calls each behaviour's
			// OnEnable right after its own Awake.
			foreach (MonoBehaviour b in list) if (b.gameObject.activeInHierarchy) Wake(b);
			foreach (MonoBehaviour b in list) if (b.awoken && Live(b)) Send(b, "OnEnable");
		}

		static void Collect(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}

		internal static void Send(MonoBehaviour b, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(b.GetType(), name);
			MethodInfo m;
			if (!messages.TryGetValue(key, out m)) messages[key] = m = Lookup(b.GetType(), name);
			if (m == null) return;
			try
			{
				IEnumerator e = m.Invoke(b, null) as IEnumerator;
				if (e != null) b.StartCoroutine(e);
			}
			catch (Exception e) { Report(e); }
		}

		static MethodInfo Lookup(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) return m;
			}
			return null;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, string name)
		{
			return StartRoutine(owner, (IEnumerator)Lookup(owner.GetType(), name).Invoke(owner, null), name);
		}

		internal static void StopRoutine(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines) if (r.owner == owner && r.name == name) r.dead = true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name = null)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, e = e, name = name };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			bool more;
			try { more = r.e.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { r.dead = true; return; }
			WaitForSeconds wait = r.e.Current as WaitForSeconds;
			// Anything yielded other than WaitForSeconds resumes on the next frame, so yielding a
			// started Coroutine does not wait for it to finish as Unity does.
			r.frame = frame + 1;
			r.at = wait != null ? time + wait.seconds : 0;
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Timed { target = target, method = method, at = time + delay });
		}

		internal static void Destroy(Object o, float delay)
		{
			if (o == null) return;
			if (delay <= 0) o.doomed = true;
			destroys.Add(new Timed { target = o, at = time + delay });
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				// Neither OnDisable nor OnDestroy is sent to the destroyed behaviours here, unlike
				// Unity.
				foreach (Component k in go.components) { k.destroyed = true; behaviours.Remove(k as MonoBehaviour); }
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (c != null)
			{
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
			}
			o.destroyed = true;
			foreach (Routine r in routines) if (r.owner.destroyed) r.dead = true;
		}

		// Instantiate: copies the hierarchy and its components; references among them point at the copies.
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject root = CopyTree(source, null, map, made);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (building != null) { building.AddRange(made); return root; }
			Awaken(made);
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> made)
		{
			GameObject copy = new GameObject(source.name, source.transform.GetType());
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(k);
				map[c] = k;
				if (k is MonoBehaviour) made.Add((MonoBehaviour)k);
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map, made);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object copy; return map.TryGetValue(o, out copy) ? copy : o; }
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			// Other values, including Lists and arrays of plain values, are shared with the
			// source, unlike Unity, which gives the copy its own serialized copies and remaps
			// object references inside Lists.
			return value;
		}
	}
}
