// The host: starts the game at LoadingScene and runs one command a line from standard input, a frame after each.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static readonly Assembly Game = typeof(Home).Assembly;

	static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.LoadNow("LoadingScene");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e)
			{
				if (e is TargetInvocationException) e = e.InnerException;
				Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
			}
			Engine.Frame();
		}
	}

	static void Run(string[] w)
	{
		if (w.Length == 0) return;
		string a = w.Length > 1 ? w[1] : null;
		switch (w[0])
		{
			// The load happens at the end of this frame; the next one runs the new scene's Start before the next command.
			case "load": Application.LoadLevel(a); Engine.Frame(); return;
			case "wait": Engine.Run(float.Parse(a)); return;
			case "key": Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), a)); return;
			case "show": Show(a); return;
		}
		int dot = w[0].IndexOf('.');
		// The game's classes, and of the engine only the phone's inputs: orientation and network.
		Type t = dot > 0 ? Game.GetType(w[0].Substring(0, dot)) ?? Array.Find(new[] { typeof(Input), typeof(Application) }, e => e.Name == w[0].Substring(0, dot)) : null;
		if (t == null) { Console.WriteLine("Unknown command or class: " + w[0]); return; }
		string name = w[0].Substring(dot + 1);
		Component c = typeof(Component).IsAssignableFrom(t) ? Engine.Find(t) : null;
		object v;
		if (a == "=")
		{
			FieldInfo f = t.GetField(name);
			if (f == null || w.Length != 3 || !Conv(w[2], f.FieldType, out v)) Console.WriteLine("Cannot set " + w[0]);
			else if (!f.IsStatic && c == null) Console.WriteLine("No active " + t.Name);
			else f.SetValue(f.IsStatic ? null : c, v);
			return;
		}
		string[] args = w.Skip(1).ToArray();
		foreach (MethodInfo m in t.GetMethods())
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != name || args.Length > ps.Length || args.Length < ps.Count(p => !p.IsOptional)) continue;
			object[] vals = new object[ps.Length];
			bool ok = true;
			for (int i = 0; i < ps.Length && ok; i++)
				if (i < args.Length) { ok = Conv(args[i], ps[i].ParameterType, out v); vals[i] = v; }
				else vals[i] = ps[i].DefaultValue;
			if (!ok) continue;
			if (!m.IsStatic && c == null) { Console.WriteLine("No active " + t.Name); return; }
			IEnumerator r = m.Invoke(m.IsStatic ? null : c, vals) as IEnumerator;
			if (r != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(r);
			else if (r != null) Console.WriteLine("No active " + t.Name + " to run the coroutine");
			return;
		}
		Console.WriteLine("No method " + w[0] + " for " + args.Length + " argument(s) of those types");
	}

	// An argument as the parameter's type: number, word, bool, enum name, x,y[,z] vector, or an active object's name.
	static bool Conv(string s, Type t, out object v)
	{
		v = null;
		try
		{
			if (t == typeof(string)) v = s;
			else if (t.IsEnum) { v = Enum.Parse(t, s); if (!Enum.IsDefined(t, v)) return false; }
			else if (t == typeof(Vector2) || t == typeof(Vector3))
			{
				float[] f = s.Split(',').Select(float.Parse).ToArray();
				if (f.Length < 2 || f.Length > (t == typeof(Vector2) ? 2 : 3)) return false;
				v = t == typeof(Vector2) ? (object)new Vector2(f[0], f[1]) : new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
			}
			else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject g = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == s);
				v = g == null || t == typeof(GameObject) ? g : (object)g.GetComponent(t);
			}
			else v = Convert.ChangeType(s, t);
		}
		catch { return false; }
		return v != null;
	}

	static void Show(string name)
	{
		foreach (GameObject g in Engine.Objects.ToArray())
			if (name == null ? g.transform.parent == null : g.name == name && g.activeInHierarchy) { Print(g, ""); if (name != null) break; }
		Console.WriteLine("prefs: " + string.Join(" ", Engine.Prefs.Select(p => p.Key + "=" + p.Value)));
		Console.WriteLine("scene: " + Engine.Scenes[Application.loadedLevel].Key);
	}

	// One active object a line: its name, texts, buttons, images, animator states, sounds, the game components with
	// their state and number fields, and its local position when not zero; then its active children, indented.
	static void Print(GameObject g, string indent)
	{
		if (!g.activeSelf) return;
		string s = indent + g.name;
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is Text) s += " text=\"" + ((Text)c).text + "\"";
			else if (c is Button) s += " interactable=" + ((Button)c).interactable;
			else if (c is Image) s += " sprite=" + (((Image)c).sprite == null ? "none" : ((Image)c).sprite.name) + " fill=" + ((Image)c).fillAmount;
			else if (c is Animator) s += " animator=" + (((Animator)c).lastPlayed ?? "-");
			else if (c is AudioSource) s += " mute=" + ((AudioSource)c).mute + " playing=" + ((AudioSource)c).isPlaying;
			else if (c.GetType().Assembly == Game)
				s += " [" + c.GetType().Name + string.Concat(c.GetType().GetFields().Where(f => !f.IsStatic && (f.FieldType == typeof(int) || f.FieldType.IsEnum && f.FieldType.Assembly == Game))
					.Select(f => " " + f.Name + "=" + f.GetValue(c))) + "]";
		}
		Vector3 p = g.transform.localPosition;
		if (p.x != 0 || p.y != 0 || p.z != 0) s += " at " + p;
		Console.WriteLine(s);
		for (int i = 0; i < g.transform.childCount; i++) Print(g.transform.GetChild(i).gameObject, indent + "  ");
	}
}
