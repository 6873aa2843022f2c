// Not Unity's API: the small host that plays the Unity player's part for the stand-in. It keeps the
// scene names by build index, builds a scene's objects through a callback when it loads one, and
// runs frames of 0.02 s. Like Unity's console in Collapse mode it prints each distinct line once per
// scene load, and an exception from a script is printed and the loop goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static string[] Scenes = { };
		static Action<int> build;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int? pending;
		static Dictionary<GameObject, double> doomed = new Dictionary<GameObject, double>();
		static HashSet<string> printed = new HashSet<string>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// A fresh run: nothing saved, time at 1, the first scene loaded.
		public static void Boot(Action<int> builder, params string[] scenes)
		{
			build = builder;
			Scenes = scenes;
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Load(0);
		}

		// Every object goes, the callback builds the new ones, and they wake and start, as in Unity
		// before the new scene's first input.
		public static void Load(int index)
		{
			foreach (var g in objects)
				g.destroyed = true;
			objects.Clear();
			doomed.Clear();
			printed.Clear();
			pending = null;
			Application.loadedLevel = index;
			Log("LoadLevel " + Scenes[index]);
			build(index);
			Awake();
			Begin();
		}

		// Takes an object out of the scene, to be copied by Instantiate as a prefab is.
		public static GameObject Prefab(GameObject g)
		{
			objects.Remove(g);
			return g;
		}

		public static void Run(float seconds)
		{
			for (var i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Awake();
			Begin();
			foreach (var c in Live(2).Where(c => c.gameObject.activeInHierarchy))
				Call(c, "Update");
			foreach (var c in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()))
			{
				if (!c.gameObject.activeInHierarchy)
					c.routines.Clear();
				foreach (var r in c.routines.Where(r => r.wake <= Time.time).ToList())
					if (!Step(c, r))
						c.routines.Remove(r);
			}
			foreach (var g in doomed.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
				Kill(g);
			if (pending != null)
				Load(pending.Value);
		}

		internal static void Log(string line)
		{
			if (printed.Add(line))
				Console.WriteLine(line);
		}

		static void Awake()
		{
			for (var fresh = Live(0); fresh.Count > 0; fresh = Live(0))
				foreach (var c in fresh)
				{
					c.state = 1;
					Call(c, "Awake");
				}
		}

		static void Begin()
		{
			foreach (var c in Live(1).Where(c => c.gameObject.activeInHierarchy))
			{
				c.state = 2;
				Call(c, "Start");
			}
		}

		static List<MonoBehaviour> Live(int state)
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(c => c.state == state).ToList();
		}

		internal static bool Call(MonoBehaviour c, string name, object arg = null)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			}
			catch (Exception e)
			{
				Error(e, c, name);
			}
			return true;
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(MonoBehaviour c, Routine r)
		{
			try
			{
				if (!r.steps.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Error(e, c, "coroutine");
				return false;
			}
			r.wake = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		static void Error(Exception e, MonoBehaviour c, string where)
		{
			Log(e.GetType().Name + ": " + e.Message + " (" + c.GetType().Name + "." + where + ")");
		}

		// The earliest request wins.
		internal static void DestroyLater(GameObject g, float seconds)
		{
			var due = Time.time + seconds;
			if (!doomed.TryGetValue(g, out var old) || due < old)
				doomed[g] = due;
		}

		static void Kill(GameObject g)
		{
			doomed.Remove(g);
			g.destroyed = true;
			objects.Remove(g);
			foreach (var child in objects.Where(o => o.transform.parent == g.transform).ToList())
				Kill(child);
		}
	}
}
