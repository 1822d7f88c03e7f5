/*
 * Adds 1234 gold and a story step, saves, drops the loaded state with a restart, and checks both
 * come back from the file.
 */
using UnityEngine;
using Xunit;

public class SaveAndLoopTests
{
	[Fact]
	public void SaveAllIsReadBackAfterARestart()
	{
		TestGame.NewSave();
		SaveLoad.InitializeAuto();
		long gold = SaveLoad.MaterialData.getGold();
		SaveLoad.MaterialData.addGold(1234);
		SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.OPENING_END);
		SaveLoad.SaveAll();

		TestGame.Restart();
		SaveLoad.InitializeAuto();

		Assert.Equal(gold + 1234, SaveLoad.MaterialData.getGold());
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.OPENING_END, SaveLoad.GetStoryProgress());
	}
}
