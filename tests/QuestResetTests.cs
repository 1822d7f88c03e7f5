/*
 * Builds a town save at tutorial step 11 with set crystals and stage levels, walks from the title
 * to the quest board, then taps its reset buttons and checks the levels, crystals and random
 * training list kept in SaveLoad.MySystemData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestResetTests
{
	/// <summary>
	/// Stage slots start at index 1, so stageLevels {5, 3} fill slots 1 and 2 in both arrays before
	/// the launch reads the save.
	/// </summary>
	private static void QuestBoard(long crystals, params int[] stageLevels)
	{
		TestGame.TownSave(11, 0, () => {
			SaveLoad.MaterialData.AddCristal(crystals);
			for (int i = 0; i < stageLevels.Length; i++) {
				SaveLoad.MySystemData.save_stage_level[i + 1] = stageLevels[i];
				SaveLoad.MySystemData.save_stage_levelMemory[i + 1] = stageLevels[i];
			}
		});
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3", "tap 0/UnderButton", "wait 6");
	}

	[Fact]
	public void AQuestResetIsFreeAndAllResetCostsFiftyCrystals()
	{
		QuestBoard(30, 5, 3);
		TestGame.Run("tap NormalButton", "wait 1", "tap 0/ResetButton", "wait 1", "tap YesButton", "wait 1");
		// Resetting quest 0 takes slot 1 from 5 to 1 and leaves slot 2 and the 30 crystals as they
		// were.
		Assert.Equal(1, SaveLoad.MySystemData.save_stage_level[1]);
		Assert.Equal(3, SaveLoad.MySystemData.save_stage_level[2]);
		Assert.Equal(30, SaveLoad.MaterialData.GetCristal());

		// Short of crystals, all-reset offers the shop instead.
		TestGame.Run("tap OkButton", "tap CloseButton", "wait 1", "tap AllResetButton", "wait 1", "tap YesButton", "wait 1");
		Assert.Contains("宝珠不够哟", Engine.Show());
		TestGame.Run("tap NoButton", "wait 1");
		Assert.Equal(3, SaveLoad.MySystemData.save_stage_level[2]);

		SaveLoad.MaterialData.AddCristal(40);
		TestGame.Run("tap AllResetButton", "wait 1", "tap YesButton", "wait 1");
		Assert.Equal(1, SaveLoad.MySystemData.save_stage_level[2]);
		// With 30 + 40 = 70 crystals the all-reset goes through and leaves 20, so it costs 50.
		Assert.Equal(20, SaveLoad.MaterialData.GetCristal());

		// Reloading after a restart shows the reset level reached the save file.
		TestGame.Restart();
		SaveLoad.InitializeAuto();
		Assert.Equal(1, SaveLoad.MySystemData.save_stage_level[2]);
	}

	[Fact]
	public void TheTrainingListReshufflesOnlyAfterItsCoolDown()
	{
		QuestBoard(0);
		TestGame.Run("tap SpecialButton", "wait 1");
		List<int> first = new List<int>(SaveLoad.MySystemData.save_RandomStage);
		Assert.Equal(3, first.Count);

		TestGame.Run("tap RandomButton_Random", "wait 1");
		List<int> second = new List<int>(SaveLoad.MySystemData.save_RandomStage);
		Assert.Equal(3, new HashSet<int>(second).Count);
		Assert.DoesNotContain(second, id => first.Contains(id));

		// An immediate second tap keeps the same three stages while the cool-down runs.
		TestGame.Run("tap RandomButton_Random", "wait 1");
		Assert.Equal(second, SaveLoad.MySystemData.save_RandomStage);

		// Moving the stored timer back 31 minutes in ticks ends the cool-down, so the next tap
		// reshuffles.
		SaveLoad.MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_TIMER] -= TimeSpan.FromMinutes(31).Ticks;
		TestGame.Run("wait 1", "tap RandomButton_Random", "wait 1");
		Assert.NotEqual(second, SaveLoad.MySystemData.save_RandomStage);
	}

	[Fact]
	public void ASaveFromBeforeTheStageTimersOpensTheTrainingListAndKeepsItsTimers()
	{
		TestGame.TownSave(11, 0, () => SaveLoad.MySystemData.saveStageTimer = null);
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3", "tap 0/UnderButton", "wait 6", "tap SpecialButton", "wait 1");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_STAGE_SEL));
		Assert.NotNull(SaveLoad.MySystemData.saveStageTimer);
	}
}
