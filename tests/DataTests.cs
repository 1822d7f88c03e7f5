/*
 * Loads the game's data masters through its own loader classes and checks them against each other:
 * stage records, the boss stages 200 to 205, home drops against the special-item master, and story
 * messages. The castle chest odds are recomputed from the drop weights and compared with the
 * percentages shown to players.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void MastersLoadThroughTheGamesOwnLoaders()
	{
		TestGame.NewSave();
		// StageDataBaseManager is a component, so it must be created on a GameObject.
		StageDataBaseManager stages = new GameObject("stages").AddComponent<StageDataBaseManager>();

		StageDataBase first = stages.GetStage(1);
		Assert.Equal(StageDataBase.STAGE_RANK.NORMAL, first.rank);
		Assert.Equal(0, first.StageLvOpen.StageId);
		Assert.NotEmpty(first.enemyTypes);
		// Enemy types and their parameters are parallel lists, so their lengths must match.
		Assert.Equal(first.enemyTypes.Count, first.enemyPars.Count);
		Assert.NotEmpty(first.leaderTypes);
		Assert.Contains(first.dropData.TreasureDataList, d => d.itemKind == TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL);
		string[] bosses = { "KingSlime", "BossGolem", "BossKuzira", "BossMukuro", "BossDarkKing", "BossDragon" };
		for (int i = 0; i < bosses.Length; i++) {
			Assert.Equal(bosses[i], stages.GetStage(200 + i).bossType.ToString());
		}
		Assert.True(stages.GetStageList(StageDataBase.STAGE_RANK.RANDOM).Count >= 3);

		// Every special item that a drop names is in the item master.
		SpecialItemDataBase items = new SpecialItemDataBase();
		HomeDropMaster home = new HomeDropMaster();
		home.Loadig();
		Assert.Equal(8, home.GetPrivateHomeDrop().Count);
		// The list is copied so stage drops can be appended without changing the master's own
		// list.
		List<CsvLoadBase.DropData> drops = new List<CsvLoadBase.DropData>(home.GetPrivateHomeDrop());
		foreach (StageDataBase stage in stages.GetStageList()) {
			drops.Add(stage.dropData);
		}
		foreach (CsvLoadBase.DropData drop in drops) {
			foreach (TreasureBoxDataBase.TreasureData d in drop.TreasureDataList) {
				if (d.itemKind == TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL) {
					Assert.NotNull(items.GetItemData(d.itemId));
				}
			}
		}

		StoryDataBase story = new StoryDataBase();
		story.StartLoad();
		foreach (int step in new[] { 1, 3, 4, 5, 6, 7, 8, 9 }) {
			Assert.False(string.IsNullOrEmpty(story.GetStoryMsgList(step)[0]));
		}
	}

	[Fact]
	public void TheCastleChestsGiveEachStarAtTheOddsItsDialogShows()
	{
		TestGame.NewSave();
		SpecialItemDataBase items = new SpecialItemDataBase();
		HomeDropMaster home = new HomeDropMaster();
		home.Loadig();
		// UI_CASTLE_GACHA.RandomTreasureKind draws TREASURE5 to TREASURE8 at these percentages.
		float[] kinds = { 50, 25, 22, 3 };
		float[] stars = new float[7];
		for (int i = 0; i < kinds.Length; i++) {
			List<TreasureBoxDataBase.TreasureData> drops = home.GetPrivateHomeDrop()[(int)PrivateHomeDropEffect.TREASURE_TYPE.TREASURE5 + i].TreasureDataList;
			float total = drops.Sum(d => d.itemPar);
			foreach (TreasureBoxDataBase.TreasureData d in drops) {
				// Each item adds its box's weight times its share of that box. For example,
				// itemPar 1 out of a total of 4 in the 50 box adds 12.5. Rank + 1 indexes seven
				// slots, so ranks run from -1 to 5.
				stars[items.GetItemData(d.itemId).Rank + 1] += kinds[i] * d.itemPar / total;
			}
		}
		// Rounding to three places absorbs float error in the sums.
		Assert.Equal(new float[] { 0, 0, 50, 25, 15, 7, 3 }, stars.Select(p => (float)System.Math.Round(p, 3)));
	}
}
