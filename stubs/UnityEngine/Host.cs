// Stand-in for the Unity engine's player loop, the stand-in's own and no Unity API: it keeps the
// scene, runs one frame per call and loads levels through a loader that the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>One frame is one physics step of Unity's default 0.02 s.</summary>
		public const float Step = 0.02f;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		/// <summary>Builds the named level's scene.</summary>
		public static Action<string> Loader;
		/// <summary>The physics step, run at the start of each frame while time runs.</summary>
		public static Action Physics;
		internal static double clock;
		internal static string pending;
		internal static readonly List<string> levels = new List<string>();
		internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Reset()
		{
			levels.Clear();
			clock = 0;
			Time.timeScale = 1;
			Input.axes.Clear();
			PlayerPrefs.prefs.Clear();
			Load(null);
		}

		/// <summary>Empties the scene and, given a level, builds it at once.</summary>
		public static void Load(string level)
		{
			Objects.Clear();
			started.Clear();
			GUI.drawn.Clear();
			doomed.Clear();
			invokes.Clear();
			routines.Clear();
			pending = null;
			if (level == null)
				return;
			if (!levels.Contains(level))
				levels.Add(level);
			Application.loadedLevelName = level;
			Loader(level);
		}

		public static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (started.Add(b))
					Call(b, "Start");
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour b in Live())
					Call(b, "FixedUpdate");
				Physics?.Invoke();
			}
			foreach (MonoBehaviour b in Live())
				Call(b, "Update");
			// Steps of 0.02 s add up to a due time only to within rounding.
			foreach (var i in invokes.Where(i => i.due <= clock + 1e-6).ToList())
			{
				invokes.Remove(i);
				Call(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => r.due <= clock + 1e-6).ToList())
			{
				routines.Remove(r);
				Run(r.owner, r.routine);
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live())
				Call(b, "OnGUI");
			Objects.RemoveAll(doomed.Contains);
			invokes.RemoveAll(i => doomed.Contains(i.owner.gameObject));
			routines.RemoveAll(r => doomed.Contains(r.owner.gameObject));
			doomed.Clear();
			Input.down.Clear();
			GUI.clicked = null;
			if (pending != null)
				Load(pending);
		}

		/// <summary>Calls a message method, private too, as the engine does; a missing one is skipped.</summary>
		public static void Call(MonoBehaviour behaviour, string method, params object[] args)
		{
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>Runs a coroutine to its next yield and queues the rest.</summary>
		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, clock + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		static List<MonoBehaviour> Live() => Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
	}
}
