using UnityEngine;

/// <summary>
/// The battle's result screens as their prefabs held them: the item icon and EXP line templates and
/// the game over title.
/// </summary>
public static class BattleScreens
{
	public static void Build(UIBase[] uis)
	{
		// The result screens' templates: an item icon (its value or rank, the NEW mark, the frame of
		// the one picked) and a hero's EXP line (the LEVEL UP mark shows on a level up).
		UIBase item = uis[(int)UIEnum.UI_TYPE.UI_ITEM_RESULT];
		ViewLabels icon = SceneParts.View("OriginalItemIcon", item.transform, new[] { "RankLabel", "NewLabel" }, new[] { "ItemButton" }, new[] { "ItemIcon" }, new[] { "Selected" });
		icon.labels[1].text = "NEW";
		SceneParts.Set(item, "OriginalItemIcon", icon);
		UIBase exp = uis[(int)UIEnum.UI_TYPE.UI_EXP_RESULT];
		ViewLabels line = SceneParts.View("expCharaWindowOriginal", exp.transform, new[] { "NameLabel", "LevelLabel", "GetExpLabel", "ExpAllLabel", "NextLabel", "LevelUpLabel" }, null, new[] { "CharaIcon", "ExpGage" });
		line.labels[5].text = "LEVEL UP!";
		SceneParts.Set(exp, "expCharaWindowOriginal", line);
		UILabel gameOver = SceneParts.Add<UILabel>("msgObj", uis[(int)UIEnum.UI_TYPE.UI_GAMEOVER].transform);
		gameOver.text = "GAME OVER";
		SceneParts.Set(uis[(int)UIEnum.UI_TYPE.UI_GAMEOVER], "msgObj", gameOver.gameObject);
	}
}
