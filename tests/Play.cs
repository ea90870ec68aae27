using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start as a player would, and returns what it printed.</summary>
static class Play
{
	public static string Start(int level, params string[] commands)
	{
		return Capture(() => Program.Start(level), commands);
	}

	public static string Then(params string[] commands)
	{
		return Capture(() => { }, commands);
	}

	static string Capture(Action first, string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			first();
			foreach (string command in commands)
				Program.Command(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>The level opens on its start camera for three seconds.</summary>
	public const string Opening = "wait 3.2";
}
