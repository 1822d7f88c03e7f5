using UnityEngine;

/// <summary>
/// The camp's screens as their prefabs held them: the skill learning screen's hero picker window.
/// </summary>
public static class CampScreens
{
	public static void Build(UIBase[] uis)
	{
		UI_SkillLearning learning = (UI_SkillLearning)uis[(int)UIEnum.UI_TYPE.UI_SKILL_LEARNING];
		// The picker finds its icon template by this path; each icon: name, index, level and
		// result labels, its button, the button, hero and selection sprites, the NEW mark.
		GameObject charaWindow = SceneParts.Prefab("charaWindowOriginal");
		SceneParts.Add<UIScrollView>("Scroll View", charaWindow.transform);
		SceneParts.View("CharaIconButton", charaWindow.transform.Find("Scroll View"), new[] { "NameLabel", "IndexLabel", "LevelLabel", "LearningLabel" }, new[] { "CharaButton" }, new[] { "ButtonSprite", "CharaSprite", "SelectSprite" }, new[] { "NewObj" });
		SceneParts.Set(learning, "charaWindowOriginal", charaWindow);
	}
}
