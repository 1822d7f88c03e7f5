/*
 * Launches into the town from saves at a chosen tutorial step and checks the walk into buildings,
 * the battle power label, the helper count and the bottom buttons.
 */
using UnityEngine;
using Xunit;

public class TownTests
{
	[Fact]
	public void ABottomButtonWalksThePartyIntoItsBuilding()
	{
		TestGame.TownSave(11, 0);
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3", "tap 1/UnderButton", "wait 1");
		// One wait is too short for the walk, so the UI_YADO panel is still shut; five more open
		// it with the buildings hidden.
		Assert.False(TestGame.IsOpen(UIEnum.UI_TYPE.UI_YADO));

		TestGame.Run("wait 5");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_YADO));
		Assert.True(PlayerManagerMap.GetInstance().CheckAllBuilding_Erase());

		TestGame.Run("tap CloseButton", "wait 1");
		Assert.False(UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME));
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_HOME));

		// Walking out to the next building, the party is shown again.
		TestGame.Run("tap 0/UnderButton", "wait 1");
		Assert.All(PlayerManager.GetInstance().getPlayers(), hero => Assert.True(hero.GetDisplay()));
	}

	[Fact]
	public void ABattlePowerThatDropsShowsItsNewValueAndNoGain()
	{
		TestGame.TownSave(11, 0, () => SaveLoad.set_skill_Levels(0, 0, 10));
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3");
		// Lowering the skill level after the town loads drops the battle power, which the label
		// must show with no gain label.
		SaveLoad.set_skill_Levels(0, 0, 1);
		TestGame.Run("wait 10");
		string screen = Engine.Command("show");
		Assert.Contains("label BattlePowerLabel: [000000]" + SaveLoad.CalculationBattlePoint() + "\n", screen);
		Assert.DoesNotContain("AddBattlePowerLabel", screen);
	}

	[Fact]
	public void TheTownShowsOnlyItsOwnHelper()
	{
		TestGame.TownSave(11, 0);
		// Toggling the slime helper twice must not leave a second helper object.
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3", "tap SettingButton", "tap TutorialSlimeButton", "tap TutorialSlimeButton");
		Assert.Single(Object.FindObjectsOfType<HelpCommentarMove>());
	}

	[Fact]
	public void TheTutorialOpensTheBottomButtonsOneByOne()
	{
		// At step 0 button 0 opens no stage list, while button 2 opens the gacha.
		TestGame.TownSave(0, 0);
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3", "tap 0/UnderButton", "wait 6");
		Assert.False(TestGame.IsOpen(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL));

		TestGame.Run("tap 2/UnderButton", "wait 6");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL));
	}
}
