// The start: does the engine's part of loading a level and running frames, and reads typed
// commands from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The first argument is the level, parsed with int.Parse, so a non-numeric one throws
	/// FormatException; without one the title (0) loads. Commands are read until input ends or the
	/// game quits.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>A fresh start of the game at that level.</summary>
	public static void Start(int level)
	{
		// The builder must be set before Load, which calls it, and the time scale is a static that
		// outlives a level.
		Engine.builder = Levels.Build;
		Engine.quit = false;
		Time.timeScale = 1;
		Engine.Load(level);
	}

	public static void Command(string line)
	{
		// Text after # is dropped; blank lines and comment-only lines do nothing.
		int comment = line.IndexOf('#');
		string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Each word after the command is parsed as an invariant-culture float, and one that is not
		// a number becomes 0.
		float[] numbers = words.Skip(1).Select(w => { float f; return float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0; }).ToArray();
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames of unscaled length: wait 0.5 runs 30 frames and wait
				// 0.01 rounds to 1; the loop stops early once the game quits.
				for (int i = (int)Math.Round(numbers[0] / Engine.frameLength); i > 0 && !Engine.quit; i--)
					Engine.Frame();
				break;
			case "key":
				// The key lasts for this one frame, since Frame clears Input, the mouse and the
				// click at its end.
				Input.Press(words[1]);
				Engine.Frame();
				break;
			case "mouse":
				Input.MoveMouse(numbers[0], numbers[1]);
				Engine.Frame();
				break;
			case "click":
				GUI.Click(numbers[0], numbers[1]);
				Engine.Frame();
				break;
			case "goto":
				// Moves the player by the difference to the target, then runs only EndFrame: no
				// time passes and no scripts run, but destroyed objects go and a requested level
				// loads.
				CharacterController player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>();
				player.Move(new Vector3(numbers[0], numbers[1], numbers[2]) - player.transform.position);
				Engine.EndFrame();
				break;
			case "show":
				Show();
				break;
			case "inspect":
				// The rest of the line is joined by single spaces, so names such as Main Camera
				// work.
				Inspect(string.Join(" ", words.Skip(1)));
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static void Show()
	{
		foreach (GameObject go in Engine.Objects())
		{
			Camera c = go.GetComponent<Camera>();
			if (c != null && c.enabled)
				Console.WriteLine("camera " + go.name);
		}
		// drawn holds the last frame's GUI calls, since Frame clears it just before OnGUI.
		foreach (string drawn in GUI.drawn)
			Console.WriteLine(drawn);
		Console.WriteLine("cursor " + (Screen.showCursor ? "shown" : "hidden") + ", time scale " + Time.timeScale + ", fog " + RenderSettings.fogColor + " density " + RenderSettings.fogDensity);
	}

	static void Inspect(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Console.WriteLine(name + " at " + go.transform.position + " rotation " + go.transform.rotation.eulerAngles);
		// Only the object's own scripts; its children's are filtered out.
		foreach (MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>().Where(m => m.gameObject == go))
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.DeclaringType.Assembly == typeof(Engine).Assembly)
					continue;
				object value = f.GetValue(script);
				System.Collections.IEnumerable list = value as System.Collections.IEnumerable;
				// Strings are enumerable too, so they are excluded; other collections print as a
				// list, e.g. sceneCuts as [(48.0, 0.0), (144.0, 1.0), (264.0, 0.0)].
				if (list != null && !(value is string))
					value = "[" + string.Join(", ", list.Cast<object>()) + "]";
				Console.WriteLine("  " + script.GetType().Name + "." + f.Name + " = " + value);
			}
		}
	}
}
