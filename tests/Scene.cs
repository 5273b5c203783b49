using System;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts scene GameScene1 as the example does, one test at a time.</summary>
static class Scene
{
	/// <summary>A new start of the program: the game's statics as at launch, the engine empty,
	/// the PlayerPrefs empty unless kept from the last start.</summary>
	public static void Start(bool keepPrefs = false)
	{
		foreach (Type t in typeof(GameSettings).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<")))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
		if (!keepPrefs) { PlayerPrefs.DeleteAll(); PlayGameServices.Reset(); }
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		Host.Start();
	}

	public static void Press(params string[] names)
	{
		foreach (string name in names) Assert.True(Host.Press(name), "no active " + name);
	}

	/// <summary>Play, a mode, then a level's button.</summary>
	public static void Play(string mode, int level = 1) { Press("Play", mode, "LEVEL " + level); }

	/// <summary>A piece of that colour spawned by the Spawner just above a player, then the frames
	/// that it takes to reach the player and pass.</summary>
	public static void Drop(TeamType team, bool right = true)
	{
		Spawner.singletonInstance.SpawnAnEnemy(team, new Vector3(0.5f, 1, 1), new Vector3(right ? 1 : -1, 1.5f, 0));
		Host.Wait(150);
	}

	public static TeamType Other(TeamType team) { return team == TeamType.red ? TeamType.cyan : TeamType.red; }

	/// <summary>A piece of the other colour over the right player ends the round.</summary>
	public static void Die() { Drop(Other(Players.teamTypeRight)); }

	/// <summary>From 98, one caught piece takes the score past 100; then the round ends.</summary>
	public static void ClearLevel()
	{
		Highscores.singletonInstance.score = 98;
		Drop(Players.teamTypeRight);
		Die();
	}

	/// <summary>What the game prints to the console while it acts.</summary>
	public static string Printed(Action act)
	{
		var output = new System.IO.StringWriter();
		System.IO.TextWriter console = Console.Out;
		Console.SetOut(output);
		try { act(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static PlayerController Players { get { return PlayerController.singletonInstance; } }
}
