// Stands in for Unity's engine: time, input, logging, the application, and (EngineHost, outside Unity's names)
// the frame loop that a host program runs.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	/// <summary>
	/// Only two keys exist here; Unity's KeyCode has many.
	/// </summary>
	public enum KeyCode { LeftArrow, RightArrow }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>
		/// Unity's Input has no SetKey; here a key counts as held only after SetKey sets it.
		/// </summary>
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, where Unity writes to its console and log file.
		/// </summary>
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>
		/// The current directory, and settable here; Unity's is a fixed per-app folder.
		/// </summary>
		public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
		/// <summary>
		/// Sends OnApplicationQuit at once and returns; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { EngineHost.Quit(); }
	}

	public static class EngineHost
	{
		class Routine { public Behaviour owner; public IEnumerator steps; public float until; public int frame; }

		static readonly List<Routine> routines = new List<Routine>();
		static int frame;
		static float fixedTime;

		public static IReadOnlyList<GameObject> objects { get { return GameObject.all; } }

		// Start for behaviours new to play, FixedUpdate for each fixed step of scaled time, Update, then coroutines.
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Behaviour[] behaviours = Behaviours();
			foreach (var behaviour in behaviours.Where(b => b.live && !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			for (fixedTime += Time.deltaTime; Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			{
				SendAll("FixedUpdate", behaviours);
			}
			SendAll("Update", behaviours);
			foreach (var routine in routines.ToArray().Where(r => r.frame < frame && Time.time >= r.until && routines.Contains(r)))
			{
				Step(routine);
			}
		}

		public static void ClearScene()
		{
			foreach (var gameObject in GameObject.all)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			GameObject.all.Clear();
			routines.Clear();
			Time.time = fixedTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.SetKey(KeyCode.LeftArrow, false);
			Input.SetKey(KeyCode.RightArrow, false);
		}

		// The first method of that name, whatever its access, on the type or its bases, taking at least argCount arguments.
		public static MethodInfo FindMethod(System.Type type, string name, int argCount)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (; type != null; type = type.BaseType)
			{
				var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= argCount);
				if (method != null) return method;
			}
			return null;
		}

		internal static void Send(object target, string name, params object[] args)
		{
			var method = FindMethod(target.GetType(), name, args.Length);
			if (method != null) method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Only to those still in play, as an earlier one may have turned them off.
		static void SendAll(string name, Behaviour[] behaviours)
		{
			foreach (var behaviour in behaviours.Where(b => b.live && b.started))
			{
				Send(behaviour, name);
			}
		}

		internal static void Quit()
		{
			foreach (var behaviour in Behaviours()) Send(behaviour, "OnApplicationQuit");
		}

		static Behaviour[] Behaviours() { return GameObject.all.SelectMany(g => g.components).OfType<Behaviour>().ToArray(); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		internal static void StopCoroutines(Behaviour owner) { routines.RemoveAll(r => r.owner == owner); }

		static void Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = frame;
			routine.until = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}
	}
}
