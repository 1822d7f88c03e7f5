using UnityEngine;
using Xunit;

public class DebugMenuTests
{
	[Fact]
	public void TheDebugMenuDrawsOnlyWhenDebugIsOnAndItsButtonsWork()
	{
		TestGame.NewSave();
		SaveLoad.InitializeAuto();
		SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK);
		SaveLoad.SaveAll();
		TestGame.Launch("touch 480 320", "wait 3");
		Assert.DoesNotContain("gui ", Engine.Show());

		Library.DEBUG = true;
		try {
			long crystals = SaveLoad.MaterialData.GetCristal();
			TestGame.Run("wait 1", "tap 廃課金", "wait 1");
			Assert.Contains("gui デバックオフ", Engine.Show());
			Assert.Equal(crystals + 2000, SaveLoad.MaterialData.GetCristal());

			TestGame.Run("tap デバックオフ", "wait 1");
			Assert.DoesNotContain("gui ", Engine.Show());
		} finally {
			Library.DEBUG = false;
		}
	}
}
