// Stands in for the Unity engine: the player loop that loads levels and runs frames, and the
// static services around it (Time, Application, Debug, Screen, Input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the engine: it builds levels through the builder and runs frames.
	/// </summary>
	public static class Engine
	{
		public const float frameLength = 1.0f / 60;

		/// <summary>Makes the objects of a level; the engine wakes them afterwards.</summary>
		public static Action<int> builder;
		public static int loadedLevel;
		public static bool quit;

		internal static List<GameObject> roots = new List<GameObject>();
		internal static HashSet<GameObject> doomed = new HashSet<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		static int pendingLevel = -1;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			int waitFrame;
			float resumeAt;

			public bool Ready { get { return Time.frameCount > waitFrame && Time.time >= resumeAt; } }

			/// <summary>Runs to the next yield; false once the routine has ended.</summary>
			public bool Advance()
			{
				if (!body.MoveNext())
					return false;
				WaitForSeconds wait = body.Current as WaitForSeconds;
				waitFrame = Time.frameCount;
				resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
				return true;
			}
		}

		/// <summary>Keeps a prefab out of the level: it only serves Instantiate.</summary>
		public static void Prefab(GameObject go) { roots.Remove(go); }

		/// <summary>Every object in the level, parents before their children.</summary>
		public static List<GameObject> Objects()
		{
			return roots.ToList().SelectMany(go => go.Tree()).ToList();
		}

		internal static void RequestLoad(int level) { pendingLevel = level; }

		public static void Load(int level)
		{
			foreach (GameObject go in Objects())
				Kill(go);
			roots.Clear();
			routines.Clear();
			doomed.Clear();
			GUI.drawn.Clear();
			Physics.contacts.Clear();
			pendingLevel = -1;
			loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			Console.WriteLine("loaded level " + level);
			builder(level);
			Wake(Objects());
		}

		/// <summary>Awake for each of the objects, then the sounds that play on awake start.</summary>
		internal static void Wake(List<GameObject> objects)
		{
			foreach (GameObject go in objects)
				Send(go, "Awake", null);
			foreach (AudioSource a in objects.SelectMany(go => go.components.OfType<AudioSource>()))
			{
				if (a.playOnAwake && a.clip != null)
					a.Play();
			}
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.realtime += frameLength;

			List<GameObject> objects = Objects();
			foreach (MonoBehaviour b in Behaviours(objects))
			{
				if (!b.started && b.enabled && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			if (Time.deltaTime > 0)
				Physics.Step(objects);
			Run(objects, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed)
					routines.Remove(r);
				else if (r.Ready && !r.Advance())
					routines.Remove(r);
			}
			Run(objects, "LateUpdate");
			GUI.drawn.Clear();
			GUI.color = new Color(1, 1, 1, 1);
			Run(objects, "OnGUI");
			Input.Clear();
			EndFrame();
		}

		/// <summary>Takes out what was destroyed and swaps the level when one was asked for.</summary>
		public static void EndFrame()
		{
			foreach (GameObject go in doomed.ToList())
			{
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				Kill(go);
			}
			doomed.Clear();
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		static void Kill(GameObject root)
		{
			foreach (GameObject go in root.Tree().ToList())
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> objects)
		{
			return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Run(List<GameObject> objects, string message)
		{
			foreach (MonoBehaviour b in Behaviours(objects))
			{
				if (b.started && b.enabled && !b.destroyed)
					Call(b, message, null);
			}
		}

		/// <summary>Sends a message to every script on the object.</summary>
		internal static void Send(GameObject go, string message, object argument)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				Call(b, message, argument);
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The method of that name on the class, or else on the nearest base that has one.</summary>
		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>An error in a script is written out and the frame goes on, as in the editor.</summary>
		static void Call(MonoBehaviour b, string message, object argument)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		internal static float time;
		internal static float realtime;
		internal static int frameCount;
	}

	public static class Application
	{
		/// <summary>The level is swapped at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }

		/// <summary>Lines are drawn only in the editor's scene view, which this host has not.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static bool showCursor = true;
	}

	public enum KeyCode { Escape }

	/// <summary>The host presses keys and moves the mouse for one frame at a time.</summary>
	public static class Input
	{
		static HashSet<string> keys = new HashSet<string>();
		static Vector2 mouse;

		public static void Press(string key) { keys.Add(key); }
		public static void MoveMouse(float dx, float dy) { mouse = new Vector2(dx, dy); }

		internal static void Clear()
		{
			keys.Clear();
			mouse = new Vector2(0, 0);
			GUI.click = null;
		}

		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetButton(string buttonName) { return keys.Contains(buttonName); }

		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse X" ? mouse.x : axisName == "Mouse Y" ? mouse.y : 0;
		}

		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
	}
}
