/*
 * Each test points RANKING_URL at its own local server, makes named town saves with Player and
 * reads the screen text Engine.Show returns; settings and deletion tests relaunch the same save
 * file to see what was kept. Dispose clears the variable and stops the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The ranking against the stand-in server (started here on a free loopback port), the settings,
/// help and the save deletion, through the real scenes.
/// </summary>
public class RankingSettingsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a fresh server on its own
	/// port.
	/// </summary>
	private readonly RankingServer server = new RankingServer(RankingServer.FreePort());

	public RankingSettingsTests()
	{
		Environment.SetEnvironmentVariable("RANKING_URL", server.Url);
	}

	public void Dispose()
	{
		// Clearing the variable keeps later tests from picking up this server's URL.
		Environment.SetEnvironmentVariable("RANKING_URL", null);
		server.Dispose();
	}

	// A player in the town after the first win (the ranking tutorial step) with the party 3, 4, 5.
	private static string Player(string name, int tutorial = (int)SaveLoad.TUTORIAL_KIND.RANK_PRESENT)
	{
		// TownSave makes a new file on every call, so each player has a separate save whose path
		// is returned for later Town calls.
		string save = TestGame.TownSave(tutorial, 3, () => SaveLoad.SetUserName(name));
		Town(save);
		return save;
	}

	private static void Town(string save)
	{
		// Setting FilePath before Launch picks which save the relaunch reads, letting one test
		// switch between players.
		PlayerPrefs.FilePath = save;
		TestGame.Launch("touch 480 320", "wait 5", "touch 480 320", "wait 3");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_HOME));
	}

	private static string Ranking()
	{
		TestGame.Run("tap 4/UnderButton", "wait 5");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_RANK));
		return Engine.Show();
	}

	[Fact]
	public void TwoPlayersUploadAndSeeEachOtherAndARenameReachesTheLists()
	{
		string alice = Player("Alice");
		// The server hands out IDs in upload order: the first player gets 1, the second gets 2.
		Assert.Equal(1, SaveLoad.MySystemData.getID());
		string bob = Player("Bob");
		Assert.Equal(2, SaveLoad.MySystemData.getID());
		string shown = Ranking();
		Assert.Contains("label MyNameLabel: 1:Alice", shown);
		Assert.Contains("label MyRankLabel: 我的排名 / 2位", shown);
		// The player's own row shows the party's first hero (3), not hero 0.
		UIRankMyData mine = Engine.Get<UIRankMyData>(UI_RANK.main, "UIRankMyDataObject");
		Assert.Equal(SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_BUDOUKA).charaIcon, Engine.Get<List<UISprite>>(mine, "CharaIconSpriteList")[0].spriteName);

		// The own list row takes the new name at once; the server has it from the next town visit.
		TestGame.Run("tap NameEditButton", "input UiInput Bobby", "tap YesButton");
		Assert.Contains("label MyNameLabel: Bobby\nlabel MyScoreLabel: スコア:0", Engine.Show());
		Town(bob);
		Town(alice);
		Assert.Contains("label MyNameLabel: 2:Bobby", Ranking());
	}

	[Fact]
	public void TheDailyRewardIsPaidOnceADayAndAgainForAShare()
	{
		string save = Player("Alice");
		long crystals = SaveLoad.MaterialData.GetCristal();
		Assert.Contains("label RankingPresentLabel: 报酬 30个", Ranking());
		TestGame.Run("tap RankingPresentButton", "tap YesButton", "tap TwitterButton");
		// Claiming adds 30 and sharing another 30, hence crystals + 60, and the tutorial help
		// moves on to STEP_BOSS_INIT.
		Assert.Equal(crystals + 60, SaveLoad.MaterialData.GetCristal());
		Assert.Equal((int)SaveLoad.TUTORIAL_KIND.STEP_BOSS_INIT, SaveLoad.GetTutorialHelp());

		Town(save);
		Assert.Contains("label RankingPresentLabel: 等到明天吧!", Ranking());
		// Once the reward is taken the button is gone, and Command reports it missing.
		Assert.Contains("no button RankingPresentButton", Engine.Command("tap RankingPresentButton"));
		Assert.Equal(crystals + 60, SaveLoad.MaterialData.GetCristal());
	}

	[Fact]
	public void WithoutTheServerTheTownOpensAndTheRankingStaysShut()
	{
		server.Dispose();
		Player("Alice");
		// With no server no ID is assigned, leaving -1, and the ranking button is not offered.
		Assert.Equal(-1, SaveLoad.MySystemData.getID());
		Assert.Contains("no button 4/UnderButton", Engine.Command("tap 4/UnderButton"));
	}

	[Fact]
	public void SettingsAreKeptAfterARestartAndHelpShowsATopic()
	{
		string save = Player("Alice", 11);
		TestGame.Run("tap SettingButton", "tap NotificationGachaButton", "tap NotificationShuffleButton", "tap TutorialSlimeButton",
			"slide BGMSlider 0.3", "slide SESlider 0.8", "tap HelpButton", "tap 1", "wait 3");
		Assert.Contains("label commentaryText: [000000]点击敌人即可对敌人进行攻击", Engine.Show());
		TestGame.Run("tap CloseButton");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_SETTING));

		Town(save);
		TestGame.Run("tap SettingButton");
		// Slider values 0.3 and 0.8 are stored as 30 and 80; the gacha and shuffle toggles become
		// 1 and the slime helper 0.
		Assert.Equal(new[] { 1, 1, 0, 30, 80 }, new[] { SaveLoad.MySystemData.GetNotificationGacha(), SaveLoad.MySystemData.GetNotificationShuffle(),
			SaveLoad.MySystemData.GetTutorialSlime(), SaveLoad.MySystemData.getbgm(), SaveLoad.MySystemData.getse() });
		Assert.Contains("label NotificationGachaCheck: ✓\nbutton NotificationShuffleButton\nlabel NotificationShuffleCheck: ✓", Engine.Show());
		Assert.Contains("label BGMParLabel: 30%", Engine.Show());
	}

	[Fact]
	public void TheSaveIsDeletedOnlyAfterThreeYesesThenTheGameStartsNew()
	{
		string save = Player("Alice");
		TestGame.Run("tap SettingButton", "tap DataDeleteButton", "tap NoButton", "tap CloseButton");
		Town(save);
		Assert.Equal("Alice", SaveLoad.GetUserName());

		// Three yeses confirm the deletion; story progress returns to 0, and the next launch plays
		// the opening with no ID.
		TestGame.Run("tap SettingButton", "tap DataDeleteButton", "tap YesButton", "tap YesButton", "tap YesButton", "tap OkButton", "wait 5");
		Assert.Equal(0, SaveLoad.GetStoryProgress());
		TestGame.Launch("touch 480 320", "wait 2");
		Assert.Equal("opening", SceneManager.GetActiveScene().name);
		Assert.Equal(-1, SaveLoad.MySystemData.getID());
	}
}
