using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camp's screens as their prefabs held them: the camp's four help buttons and the skill
/// learning screen's hero picker window.
/// </summary>
public static class CampScreens
{
	public static void Build(UIBase[] uis)
	{
		UI_YADO yado = (UI_YADO)uis[(int)UIEnum.UI_TYPE.UI_YADO];
		GameObject help = SceneParts.Obj("HelpButtons", yado.transform);
		List<UIButton> helpButtons = new List<UIButton>();
		for (int i = 0; i < 4; i++) {
			helpButtons.Add(SceneParts.Add<UIButton>("HelpButton", help.transform));
		}
		SceneParts.Set(yado, "HelpButtons", helpButtons);

		UI_SkillLearning learning = (UI_SkillLearning)uis[(int)UIEnum.UI_TYPE.UI_SKILL_LEARNING];
		// The picker finds its icon template by this path; each icon: name, index, level and
		// result labels, its button, the button, hero and selection sprites, the NEW mark.
		GameObject charaWindow = SceneParts.Prefab("charaWindowOriginal");
		SceneParts.Add<UIScrollView>("Scroll View", charaWindow.transform);
		SceneParts.View("CharaIconButton", charaWindow.transform.Find("Scroll View"), new[] { "NameLabel", "IndexLabel", "LevelLabel", "LearningLabel" }, new[] { "CharaButton" }, new[] { "ButtonSprite", "CharaSprite", "SelectSprite" }, new[] { "NewObj" });
		SceneParts.Set(learning, "charaWindowOriginal", charaWindow);
	}
}
