using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a clean engine and a save file of its own, as a fresh install would.
/// </summary>
public static class TestGame
{
	public static string NewSave()
	{
		Engine.Reset();
		Engine.Out = TextWriter.Null;
		UnityEngine.Random.InitState(1);
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		Restart();
		return PlayerPrefs.FilePath;
	}

	// What a restart of the process forgets: the loaded save and the engine's objects.
	public static void Restart()
	{
		Engine.Reset(true);
		Engine.Out = TextWriter.Null;
		typeof(SaveLoad).GetField("Inisitilzed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}
}
