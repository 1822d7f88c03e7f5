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
		GameStart.Setup();
		Restart();
		return PlayerPrefs.FilePath;
	}

	// The start command: the title scene, then the commands a player would pipe in.
	public static void Launch(params string[] commands)
	{
		Restart();
		Engine.Start("title");
		Run(commands);
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) {
			Engine.Command(command);
		}
	}

	public static bool IsOpen(UIEnum.UI_TYPE type)
	{
		return UIManager.getInstance() != null && UIManager.getInstance().is_UI_Open(type);
	}

	// What a restart of the process forgets: the loaded save and the engine's objects.
	public static void Restart()
	{
		Engine.Reset(true);
		Engine.Out = TextWriter.Null;
		typeof(SaveLoad).GetField("Inisitilzed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.TITLE;
	}
}
