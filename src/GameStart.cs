using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the game's scenes and prefabs with the engine stand-in and runs its loop,
/// reading commands from standard input.
/// </summary>
public static class GameStart
{
	public static void Main(string[] args)
	{
		Setup();
		Engine.Start("title");
		Engine.Run(Console.In);
	}

	public static void Setup()
	{
		BattlePrefabs.Register();
		SceneManager.RegisterScene("title", TitleScenes.BuildTitle);
		SceneManager.RegisterScene("opening", TitleScenes.BuildOpening);
		SceneManager.RegisterScene("game", GameScene.Build);
		Engine.ShowHooks.Add(OpenScreens);
	}

	// The first line of `show`: the scene and, in the game scene, the screens that are open.
	private static string OpenScreens()
	{
		string line = "scene: " + SceneManager.GetActiveScene().name;
		if (Time.timeScale != 1f) {
			line += "\ntime scale: " + Time.timeScale;
		}
		UIManager ui = UIManager.getInstance();
		if (ui != null) {
			line += "\nscreens:";
			foreach (UIBase screen in ui.GetUIs()) {
				if (screen.gameObject.activeSelf) {
					line += " " + screen.name;
				}
			}
		}
		return line;
	}
}
