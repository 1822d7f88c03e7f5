using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quest board and the battle's screens as their prefabs held them: the quest-type buttons with
/// their sprites, help buttons and marks, and the result screens' layouts.
/// </summary>
public static class BattleScreens
{
	public static void Build(UIBase[] uis)
	{
		UI_TOPSTAGE_SEL top = (UI_TOPSTAGE_SEL)uis[(int)UIEnum.UI_TYPE.UI_TOP_STAGE_SEL];
		// ButtonEnabledChange greys a button through its sprite.
		foreach (string name in new[] { "NormalButton", "BossButton", "SpecialButton", "RevengeButton", "AllResetButton" }) {
			SceneParts.Set(top, name, Button(name, top.transform));
		}
		List<UIButton> help = new List<UIButton>();
		List<GameObject> marks = new List<GameObject>();
		for (int i = 0; i < 5; i++) {
			help.Add(Button("HelpButton", top.transform));
			marks.Add(SceneParts.Obj("ActionMark" + i, top.transform));
		}
		SceneParts.Set(top, "HelpButtons", help);
		SceneParts.Set(top, "ActionMarks", marks);

		// The stage list shows the close button of the normal lists or the random list's two.
		UI_STAGESEL stageSel = (UI_STAGESEL)uis[(int)UIEnum.UI_TYPE.UI_STAGE_SEL];
		Transform normal = SceneParts.Obj("NormalButtons", stageSel.transform).transform;
		Transform random = SceneParts.Obj("RandomButtons", stageSel.transform).transform;
		SceneParts.Set(stageSel, "NormalButtons", normal.gameObject);
		SceneParts.Set(stageSel, "RandomButtons", random.gameObject);
		SceneParts.Set(stageSel, "CloseButton", Button("CloseButton", normal));
		SceneParts.Set(stageSel, "CloseButton_Random", Button("CloseButton_Random", random));
		SceneParts.Set(stageSel, "RandomButton_Random", Button("RandomButton_Random", random));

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

	private static UIButton Button(string name, Transform parent)
	{
		UIButton button = SceneParts.Add<UIButton>(name, parent);
		button.gameObject.AddComponent<UISprite>();
		return button;
	}
}
