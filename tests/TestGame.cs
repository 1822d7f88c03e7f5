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

	// A first launch from a new save: the opening, the story's first page and the first party pick
	// (heroes 3, 4 and 5), to the home screen at tutorial step 0.
	public static readonly string[] FirstLaunch = {
		"touch 480 320", "wait 50", "touch 480 320", "wait 3", "tap SkipButton", "wait 2", "tap 3", "tap 4", "tap 5",
		"tap okButton", "wait 1", "tap YesButton", "wait 2", "tap SkipButton", "wait 2", "tap OkButton", "wait 2",
	};

	// A new save past the story's first steps, at a tutorial step, with the three heroes from
	// firstHero on as the party, and what the test adds.
	public static string TownSave(int tutorialStep, int firstHero, Action save = null)
	{
		string path = NewSave();
		SaveLoad.InitializeAuto();
		SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK);
		SaveLoad.SetTutorialFirstHelp(tutorialStep);
		for (int i = 0; i < 3; i++) {
			SaveLoad.set_party_List(i, firstHero + i);
		}
		if (save != null) {
			save();
		}
		SaveLoad.SaveAll();
		return path;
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
		typeof(SaveLoad).GetField("Initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.TITLE;
	}
}
