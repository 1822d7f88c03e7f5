/*
 * Drives the camp screen end to end through scripted taps and waits. Each test prepares a save,
 * launches the game, walks to the camp, and then checks both the screen and the saved values. Camp
 * builds a town save with the test's own additions and walks there with ToTheCamp. Most tests
 * finish with another Launch of the same walk, so their last asserts check what was read back from
 * the save, not what stayed in memory.
 */
using System;
using UnityEngine;
using Xunit;

public class CampTests
{
	/// <summary>
	/// Two title touches come first, then bottom button 1 opens the camp. The waits give each
	/// screen time to open before the next command runs.
	/// </summary>
	private static readonly string[] ToTheCamp = { "touch 480 320", "wait 5", "touch 480 320", "wait 5", "tap 1/UnderButton", "wait 10" };

	// A save past the first gift with the camp open (tutorial step 1) and the story's party, then
	// what the test adds, launched and walked to the camp.
	private static void Camp(Action save)
	{
		TestGame.TownSave(1, 3, save);
		TestGame.Launch(ToTheCamp);
		// Every camp test starts from this check, so a failure here means the walk failed, not the
		// test's own steps.
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_YADO));
	}

	private static int[] TownParty()
	{
		// Hero kinds in the order PlayerManager holds them, cast to int so they compare with the
		// expected arrays.
		return Array.ConvertAll(PlayerManager.GetInstance().Players, p => (int)p.charakind);
	}

	[Fact]
	public void APartyChangedAtTheCampWalksTheTownAndIsKeptAfterARestart()
	{
		Camp(() => { });
		// Slots 0, 1 and 2 fill all three places in the party.
		TestGame.Run("tap PartyButton", "wait 1", "tap partySelectButtonsManager/0", "tap partySelectButtonsManager/1", "tap partySelectButtonsManager/2");
		// A tapped slot sends its hero back; OK shows only with three again.
		TestGame.Run("tap Member/0", "wait 1");
		Assert.DoesNotContain("button okButton", Engine.Command("show"));
		// Hero 6 takes the place freed at the front, which is why the party reads 6, 1, 2 below.
		TestGame.Run("tap partySelectButtonsManager/6", "tap okButton", "wait 2");

		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_YADO));
		Assert.Equal(new[] { 6, 1, 2 }, TownParty());
		// _uiCharacterAnimationMaker is private, so Engine.Get reads it by name. Here
		// CharaAnimeList is indexed by hero kind, so 6 is shown and 3, which is not in the party,
		// is hidden.
		UICharacterAnimationMaker campCharas = Engine.Get<UICharacterAnimationMaker>(UI_YADO.main, "_uiCharacterAnimationMaker");
		Assert.True(campCharas.CharaAnimeList[6].gameObject.activeSelf);
		Assert.False(campCharas.CharaAnimeList[3].gameObject.activeSelf);
		// Tapping a camp character plays one of its actions.
		TestGame.Run("tap charaButton1");
		Assert.Contains(Engine.Get<string>(campCharas.CharaAnimeList[6], "nowAnime"), new[] { "wait", "victory", "victory_loop", "walk" });

		// The relaunch reloads from the save, so the party must have been written out, not only
		// held in memory.
		TestGame.Launch(ToTheCamp);
		Assert.Equal(new[] { 6, 1, 2 }, TownParty());
	}

	[Fact]
	public void ASkillBookTeachesASkillThenRaisesItsAwakeningAndNoBookChangesNothing()
	{
		// Two copies of book 1: one teaches the skill and one is left for the awakening step
		// below.
		Camp(() => SaveLoad.MaterialData.AddSkillBock(1, 2));
		long power = SaveLoad.CalculationBattlePoint();
		// Book 1 teaches skill 2; hero 3 is the martial artist.
		TestGame.Run("tap SkillGetButton", "wait 1", "tap 1", "tap 3", "wait 1");
		Assert.Equal(1, SaveLoad.get_skill_Level(3, 2));
		// The skill's own level counts in the battle power.
		Assert.True(SaveLoad.CalculationBattlePoint() > power);
		// A freshly taught skill starts at awakening level 0 and 0%.
		Assert.Contains("label LevelLabel: 觉醒Lv0 0%", Engine.Command("show"));

		// Tapping hero 3 again spends the second book on the skill's awakening, leaving none.
		TestGame.Run("tap 3", "wait 1");
		int awakening = SaveLoad.GetSkillAwakeningPar(3, 2);
		Assert.True(awakening > 0);
		Assert.Equal(0, SaveLoad.MaterialData.GetSkillBock(1));
		// With no book left, the same tap changes nothing.
		TestGame.Run("tap 3", "wait 1");
		Assert.Equal(awakening, SaveLoad.GetSkillAwakeningPar(3, 2));
		// Back to the books, then Close leaves for the camp.
		TestGame.Run("tap turnButton", "tap CloseButton", "wait 1");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_YADO));

		TestGame.Launch(ToTheCamp);
		Assert.Equal(1, SaveLoad.get_skill_Level(3, 2));
		Assert.Equal(awakening, SaveLoad.GetSkillAwakeningPar(3, 2));
	}

	[Fact]
	public void ASkillLevelCostsGoldAndIsRefusedWithoutIt()
	{
		// 30000 gold pays for two levels at 10000 each, but not for the 40000 one.
		Camp(() => SaveLoad.MaterialData.addGold(30000));
		TestGame.Run("tap PowerUpButton", "wait 1", "tap 0/0", "wait 1");
		Assert.Equal(2, SaveLoad.get_skill_Level(3, 0));
		// 30000 - 10000 = 20000, so the first level costs 10000.
		Assert.Equal(20000, SaveLoad.MaterialData.getGold());

		// The next level costs 40000: both the row and the status panel refuse it.
		TestGame.Run("tap charaStatusBaseButton", "tap 0/0", "wait 1");
		Assert.Equal(2, SaveLoad.get_skill_Level(3, 0));
		Assert.Equal(20000, SaveLoad.MaterialData.getGold());

		// The second hero's first level costs 10000 and moves the tutorial on to the quests.
		TestGame.Run("tap CharaIconOriginal(Clone)/1", "tap charaStatusBaseButton", "wait 1");
		Assert.Equal(2, SaveLoad.get_skill_Level(4, 0));
		Assert.Equal(2, SaveLoad.GetTutorialHelp());

		TestGame.Launch(ToTheCamp);
		Assert.Equal(2, SaveLoad.get_skill_Level(3, 0));
		// 30000 - 10000 - 10000 = 10000, so both purchases were saved.
		Assert.Equal(10000, SaveLoad.MaterialData.getGold());
	}

	[Fact]
	public void TheItemsScreenShowsTheCollectedItemsAndTheirParameters()
	{
		Camp(() => {
			// Item 1 is added at 100 and item 11 at 200. The asserts below read their names and
			// parameters from the screen text.
			SaveLoad.MySystemData.AddSpecialItem(1, 100);
			SaveLoad.MySystemData.AddSpecialItem(11, 200);
		});
		TestGame.Run("tap ItemButton", "wait 1");
		string screen = Engine.Command("show");
		Assert.Contains("label TitleLabel: 道具一览10%", screen);
		Assert.Contains("label label: 药草", screen);

		// Opens the second item kind, then its first icon, then the parameter view.
		TestGame.Run("tap itemKindOriginal(Clone)/1", "tap itemIconOriginal(Clone)/0", "tap ParameterButton", "wait 1");
		screen = Engine.Command("show");
		Assert.Contains("label label: 勇者之剑+1", screen);
		Assert.Contains("label detailLabel: 勇者的攻击力+36%。", screen);
		Assert.Contains("label msgLabel: [000000]勇者的攻击力提升 36.00% / 全员HP提升 1.00", screen);
	}

	[Fact]
	public void AStoryStepAdvancesAsItsPageClosesAndTheBossStepsWaitForTheirBoss()
	{
		TestGame.NewSave();
		SaveLoad.InitializeAuto();
		// Setting the step directly skips the story before it. The launch below then skips this
		// step's page and confirms it.
		SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.PARTY_SETTING_NEXT);
		SaveLoad.SaveAll();
		TestGame.Launch("touch 480 320", "wait 5", "touch 480 320", "wait 5", "tap SkipButton", "wait 2", "tap OkButton");
		// Restart and a second InitializeAuto reread the save, so the progress, 90 crystals and
		// 30000 gold asserted next come from the save.
		TestGame.Restart();
		SaveLoad.InitializeAuto();
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK, SaveLoad.GetStoryProgress());
		Assert.Equal(90, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(30000, SaveLoad.MaterialData.getGold());

		TestGame.Launch("touch 480 320", "wait 5", "touch 480 320", "wait 5");
		// At SLIME_KING_END_CHECK, no story page opens on launch while the boss stage has no
		// recorded level.
		Assert.False(TestGame.IsOpen(UIEnum.UI_TYPE.UI_STORY));
		// Index 200 is the KingSlime stage in DataTests' boss list. Writing its level memory lets
		// the next launch show the boss-end page and move on.
		SaveLoad.MySystemData.save_stage_levelMemory[200] = 2;
		SaveLoad.SaveAll();
		TestGame.Launch("touch 480 320", "wait 5", "touch 480 320", "wait 5", "tap SkipButton", "wait 1");
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK, SaveLoad.GetStoryProgress());
	}

	[Fact]
	public void AfterTheStorysFirstPickAPartyChangeAtTheCampLeavesTheStory()
	{
		TestGame.NewSave();
		TestGame.Launch(TestGame.FirstLaunch);
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK, SaveLoad.GetStoryProgress());

		// The camp opens at tutorial step 1, after the first search.
		SaveLoad.SetTutorialFirstHelp(1);
		// This is the same walk as ToTheCamp without the title touches, since the game is already
		// at the home screen after FirstLaunch.
		TestGame.Run("wait 1", "tap 1/UnderButton", "wait 10", "tap PartyButton", "wait 1", "tap partySelectButtonsManager/0", "tap partySelectButtonsManager/1", "tap partySelectButtonsManager/2", "tap okButton", "wait 2");
		Assert.Equal(0, SaveLoad.Get_Party_List(0));
		// The party change leaves the progress where FirstLaunch put it, unlike the page close in
		// the story test above.
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK, SaveLoad.GetStoryProgress());
	}
}
