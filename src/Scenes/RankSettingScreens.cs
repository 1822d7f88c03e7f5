using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ranking, settings and help screens as their prefabs held them: the ranking rows (the player's own
/// with its name button, the list template without) with three hero icons each, the settings switches, each with a check mark that `show` prints while on, and
/// the help list's heading and topic templates.
/// </summary>
public static class RankSettingScreens
{
	public static void Build(UIBase[] uis)
	{
		UI_RANK rank = (UI_RANK)uis[(int)UIEnum.UI_TYPE.UI_RANK];
		SceneParts.Set(rank, "UIRankMyDataObject", Ranker("UIRankMyDataObject", rank.transform));
		UIRankMyData ranker = Ranker("Ranker", rank.transform);
		// The list rows have no name button: the field holds a removed one, which reads as none.
		UIButton none = SceneParts.Add<UIButton>("NameEditButton", ranker.transform);
		Object.DestroyImmediate(none.gameObject);
		SceneParts.Set(ranker, "NameEditButton", none);
		SceneParts.Set(rank, "UIRankersObjectOriginal", ranker);

		UI_SETTING setting = (UI_SETTING)uis[(int)UIEnum.UI_TYPE.UI_SETTING];
		GameObject slime = SceneParts.Obj("TutorialSlimeObject", setting.transform);
		SceneParts.Set(setting, "TutorialSlimeObject", slime);
		string[] switches = { "NotificationGachaButton", "NotificationShuffleButton", "TutorialSlimeButton" };
		GameObject[] checks = new GameObject[switches.Length];
		for (int i = 0; i < switches.Length; i++) {
			UIButton button = SceneParts.Add<UIButton>(switches[i], i == 2 ? slime.transform : setting.transform);
			SceneParts.Set(setting, switches[i], button);
			UILabel check = SceneParts.Add<UILabel>(switches[i].Replace("Button", "Check"), button.transform);
			check.text = "✓";
			checks[i] = check.gameObject;
		}
		SceneParts.Set(setting, "CheckBoxList", checks);
		// The close button calls the screen's Close, set on the button in the prefab.
		SceneParts.Add<UIButton>("CloseButton", setting.transform).onClick.Add(new EventDelegate(setting.Close));

		// Help: a heading is a title alone, a topic row a title with its button.
		UI_HELP help = (UI_HELP)uis[(int)UIEnum.UI_TYPE.UI_HELP];
		SceneParts.Set(help, "titleOriginal", SceneParts.View("titleOriginal", help.transform, new[] { "heading" }));
		SceneParts.Set(help, "helpButtonOriginal", SceneParts.View("helpButtonOriginal", help.transform, new[] { "topic" }, new[] { "TopicButton" }));
	}

	private static UIRankMyData Ranker(string name, Transform parent)
	{
		UIRankMyData row = SceneParts.Add<UIRankMyData>(name, parent);
		List<UISprite> icons = new List<UISprite>();
		for (int i = 0; i < GameConst.PARTY_PLAYER_MAX; i++) {
			icons.Add(SceneParts.Add<UISprite>("CharaIcon" + i, row.transform));
		}
		SceneParts.Set(row, "CharaIconSpriteList", icons);
		return row;
	}
}
