/*
 * Drives whole launches from a fresh save through TestGame, then checks the active scene and the
 * open UI after scripted touches and waits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchPlaysTheOpeningThenTheTownAndTheStory()
	{
		TestGame.NewSave();
		TestGame.Launch("touch 480 320", "wait 2");
		Assert.Equal("opening", SceneManager.GetActiveScene().name);

		// Fifty waits let the opening run out, landing in the game scene with the title panel up.
		TestGame.Run("wait 50");
		Assert.Equal("game", SceneManager.GetActiveScene().name);
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_NEW_TITLE));
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.OPENING_END, SaveLoad.GetStoryProgress());

		TestGame.Run("touch 480 320", "wait 3");
		Assert.False(TestGame.IsOpen(UIEnum.UI_TYPE.UI_NEW_TITLE));
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_STORY));

		// A second launch goes from the title straight to the game scene.
		TestGame.Launch("touch 480 320", "wait 2");
		Assert.Equal("game", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void HoldingATouchSpeedsUpTheOpening()
	{
		TestGame.NewSave();
		// A twelve-step hold replaces the fifty waits and still reaches the game scene.
		TestGame.Launch("touch 480 320", "wait 2", "hold 480 320 12");
		Assert.Equal("game", SceneManager.GetActiveScene().name);
	}
}
