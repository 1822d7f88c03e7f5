/*
 * Exercises the home search, the castle chests, the crystal shop and the video bubble through
 * scripted taps, checking crystal counts, free-search counts and held items in the save. Home and
 * Relaunch bring a save back to the home screen. Items renders all held items as one string, so a
 * before-and-after or restart comparison is a single equality. Timer returns a reference into the
 * saved long values, so a test can move a timer back an hour by subtraction instead of waiting.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GachaShopTests
{
	/// <summary>
	/// 36,000,000,000 ticks of 100 nanoseconds, the unit of DateTime.Ticks, make 3600 seconds.
	/// </summary>
	private const long Hour = 36000000000L;

	// The same save with the tutorial done (every bottom button enabled) and the crystals given,
	// launched again to the home screen.
	private static void Home(long crystals)
	{
		TestGame.NewSave();
		TestGame.Launch(TestGame.FirstLaunch);
		// Adding the difference sets the balance to exactly the given crystals, whatever
		// FirstLaunch left.
		SaveLoad.MaterialData.AddCristal(crystals - SaveLoad.MaterialData.GetCristal());
		SaveLoad.SetTutorialFirstHelp(9);
		// The save is written before Relaunch so the new launch reads these values back.
		SaveLoad.SaveAll();
		Relaunch();
	}

	private static void Relaunch()
	{
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_HOME));
	}

	// The held special items (id, level, progress) and skill books.
	private static string Items()
	{
		string items = string.Join(" ", Enumerable.Range(0, SaveLoad.MySystemData.GetSpecialItemDataMax())
			.Select(i => SaveLoad.MySystemData.GetSpecialItemToIndex(i)).Select(s => s.id + ":" + s.itemLevel + ":" + s.itemPar));
		// The counts of skill books 0 to 4 follow the slash.
		return items + " / " + string.Join(" ", Enumerable.Range(0, 5).Select(i => SaveLoad.MaterialData.GetSkillBock(i)));
	}

	private static ref long Timer(SaveLoad.SAVE_LONG_KIND kind)
	{
		// Returning by ref lets a caller subtract from Timer(kind) and write straight into the
		// save data's array.
		return ref SaveLoad.MySystemData.saveDataValLong[(int)kind];
	}

	[Fact]
	public void HouseSearchSpendsTheFreeSearchesAndGainsOneAnHourUpToTen()
	{
		TestGame.NewSave();
		TestGame.Launch(TestGame.FirstLaunch);
		string before = Items();
		TestGame.Run("tap 2/UnderButton", "wait 5", "tap PrivateHomeButton", "wait 1");
		// After FirstLaunch the save holds the full ten free searches.
		Assert.Equal(10, SaveLoad.GachaData.GetFreeGachaNum());

		TestGame.Run("tap RunButton", "wait 5");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA));
		// RunButton spends all ten at once, giving ten results.
		Assert.Equal(10, UIManager.getInstance().GetItemResultData().Count);
		Assert.Equal(0, SaveLoad.GachaData.GetFreeGachaNum());
		string after = Items();
		Assert.NotEqual(before, after);

		// None left: the run button is off and nothing is rolled.
		TestGame.Run("tap closeButton", "wait 1", "tap OkButton", "wait 1");
		// The tap is answered with no button RunButton, so no search starts and the items stay as
		// they were.
		Assert.Contains("no button RunButton", Engine.Command("tap RunButton"));
		Assert.False(TestGame.IsOpen(UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA));
		Assert.Equal(after, Items());

		// The reminder of a full house counts ten hours from this search.
		SaveLoad.MySystemData.SetNotificationGacha(1);
		var reminder = System.Text.RegularExpressions.Regex.Match(Engine.Command("pause"), @"\[Notification\] in (\d+)s");
		// Ten hours is 36000 seconds. The lower bound leaves room for the time that passed since
		// the search.
		Assert.InRange(int.Parse(reminder.Groups[1].Value), 35900, 36000);

		TestGame.Restart();
		Relaunch();
		Assert.Equal(0, SaveLoad.GachaData.GetFreeGachaNum());
		Assert.Equal(after, Items());
		// The first search's tutorial step (the camp opens next) is kept too.
		Assert.Equal(1, SaveLoad.GetTutorialHelp());

		// An hour later one search is back; after a day, ten at most.
		Timer(SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER) -= Hour;
		TestGame.Run("tap 2/UnderButton", "wait 5", "tap PrivateHomeButton", "wait 1");
		Assert.Equal(1, SaveLoad.GachaData.GetFreeGachaNum());
		TestGame.Run("tap RunButton", "wait 2");
		Assert.Single(UIManager.getInstance().GetItemResultData());
		// A further day back would give 24 more, but the count stops at ten.
		Timer(SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER) -= 24 * Hour;
		TestGame.Run("wait 3");
		Assert.Equal(10, SaveLoad.GachaData.GetFreeGachaNum());
	}

	[Fact]
	public void ASaveFromBeforeTheItemListsRecordsTheSearchedItems()
	{
		TestGame.TownSave(11, 3, () => {
			object save = SaveLoad.MySystemData;
			foreach (string list in new[] { "specialItemIdList", "specialItemLevelList", "specialItemParList" }) {
				// Nulling the three private lists makes the save look like one written without
				// them.
				typeof(SaveSystemData).GetField(list, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(save, null);
			}
			// Going through object and back lets SetValue's change reach MySystemData even if
			// SaveSystemData is a value type.
			SaveLoad.MySystemData = (SaveSystemData)save;
		});
		Relaunch();
		TestGame.Run("tap 2/UnderButton", "wait 5", "tap PrivateHomeButton", "wait 1", "tap RunButton", "wait 5");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA));
		// The search must still record its items into the lists.
		Assert.True(SaveLoad.MySystemData.GetSpecialItemDataMax() > 0);
	}

	[Fact]
	public void CastleChestsCostThirtyCrystalsEachAndAreRefusedWhenShort()
	{
		Home(330);
		// One chest costs 30: 330 - 30 = 300.
		TestGame.Run("tap 2/UnderButton", "wait 5", "tap CastleButton", "wait 1", "tap OneRunButton", "wait 3");
		Assert.Single(UIManager.getInstance().GetItemResultData());
		Assert.Equal(300, SaveLoad.MaterialData.GetCristal());

		TestGame.Run("tap closeButton", "wait 1", "tap RunButton", "wait 5");
		Assert.Equal(10, UIManager.getInstance().GetItemResultData().Count);
		// Ten chests cost the remaining 300, and the pull count is 1 + 10 = 11.
		Assert.Equal(0, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(11, SaveLoad.MySystemData.GetCristalGachaNum());
		string items = Items();

		// After ten pulls the review prompt gives its 100 crystals and starts the count again.
		TestGame.Run("tap closeButton", "wait 1", "tap YesButton", "wait 1");
		// Yes on the prompt pays 100 and zeroes this count, while GetCristalGachaAllNum still
		// holds 11 after the restart.
		Assert.Equal(100, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(0, SaveLoad.MySystemData.GetCristalGachaNum());

		TestGame.Restart();
		Relaunch();
		Assert.Equal(items, Items());
		Assert.Equal(100, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(11, SaveLoad.MySystemData.GetCristalGachaAllNum());

		// 100 - 80 = 20, which is below the 30 a chest costs, so the pull opens a dialog instead.
		SaveLoad.MaterialData.AddCristal(-80);
		TestGame.Run("tap 2/UnderButton", "wait 5", "tap CastleButton", "wait 1", "tap OneRunButton", "wait 1");
		Assert.True(DialogManager.GetInstance().IsOpenDialog());
		Assert.Equal(20, SaveLoad.MaterialData.GetCristal());
		Assert.False(TestGame.IsOpen(UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA));

		// Its yes opens the shop.
		TestGame.Run("tap YesButton", "wait 1");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL));
	}

	[Fact]
	public void ShopPurchaseFailsUnpaidAndPaysDoubleOnAPacksFirstBuy()
	{
		// The store is set up once per process, as the game starts it.
		typeof(StoreManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Home(0);
		TestGame.Run("tap 3/UnderButton", "wait 5");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL));

		TestGame.Run("tap 0", "wait 1");
		Assert.Contains("宝珠购买失败", Engine.Show());
		Assert.Equal(0, SaveLoad.MaterialData.GetCristal());
		// The unpaid attempt leaves pack 0's first-buy bonus still open.
		Assert.True(SaveLoad.MySystemData.IsObuFirstBonuse(0));

		// The flag makes the next purchases succeed. It is static, so the finally block resets it
		// for other tests.
		UnityPurchasing.TestPaysNextPurchases = true;
		try {
			TestGame.Run("tap OkButton", "tap 1", "wait 1");
			Assert.Contains("(初次2倍)", Engine.Show());
			TestGame.Run("tap OkButton", "tap 1", "wait 1");
		} finally {
			UnityPurchasing.TestPaysNextPurchases = false;
		}
		// Pack 1 is bought twice: 720 for the doubled first buy plus 360 for the second. The same
		// total is counted as paid crystals.
		Assert.Equal(720 + 360, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(720 + 360, SaveLoad.MySystemData.GetKakinCristal());
		Assert.False(SaveLoad.MySystemData.IsObuFirstBonuse(1));
		Assert.True(SaveLoad.MySystemData.IsObuFirstBonuse(0));

		TestGame.Restart();
		Relaunch();
		Assert.Equal(1080, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(1080, SaveLoad.MySystemData.GetKakinCristal());
		Assert.False(SaveLoad.MySystemData.IsObuFirstBonuse(1));
	}

	[Fact]
	public void VideoBubblePaysTenCrystalsOnceAnHour()
	{
		TestGame.NewSave();
		TestGame.Launch(TestGame.FirstLaunch);
		// HukidashiObject is private, so it is read by name.
		GameObject bubble = Engine.Get<GameObject>(UnityEngine.Object.FindObjectOfType<AdsToGiveItemManager>(), "HukidashiObject");
		Assert.True(bubble.activeSelf);

		TestGame.Run("touch 780 560", "tap YesButton", "wait 0.5");
		// The ten crystals arrive only after the further wait and OK: 90 here, then 100.
		Assert.Equal(90, SaveLoad.MaterialData.GetCristal());
		TestGame.Run("wait 1", "tap OkButton", "wait 1");
		Assert.Equal(100, SaveLoad.MaterialData.GetCristal());
		Assert.False(bubble.activeSelf);

		TestGame.Restart();
		Relaunch();
		Assert.Equal(100, SaveLoad.MaterialData.GetCristal());
		TestGame.Run("touch 780 560", "wait 1");
		// Within the hour, touching the bubble's spot opens nothing.
		Assert.False(DialogManager.GetInstance().IsOpenDialog());

		Timer(SaveLoad.SAVE_LONG_KIND.KIND_LONG_MOVIE_SHOW_TIMER) -= Hour;
		TestGame.Run("wait 1");
		// The bubble is fetched again from the manager found after the relaunch, instead of
		// reusing the earlier reference.
		bubble = Engine.Get<GameObject>(UnityEngine.Object.FindObjectOfType<AdsToGiveItemManager>(), "HukidashiObject");
		Assert.True(bubble.activeSelf);
	}
}
