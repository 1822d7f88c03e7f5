using UnityEngine;

/// <summary>
/// The camp's screens as their prefabs held them: the party slots and the skill learning screen's
/// hero picker window.
/// </summary>
public static class CampScreens
{
	public static void Build(UIBase[] uis)
	{
		// A party slot: its number, and the hero's name, level, icon and button, which hide when the
		// slot is empty and its placeholder shows.
		UI_PARTY_SELECT party = (UI_PARTY_SELECT)uis[(int)UIEnum.UI_TYPE.UI_PARTY_SELECT];
		PartyMemberList members = SceneParts.Add<PartyMemberList>("partyMemberListManager", party.transform);
		ViewLabels slot = SceneParts.View("OriginalPartyIcon", members.transform, new[] { "IndexLabel", "NameLabel", "LevelLabel" }, new[] { "MemberButton" }, new[] { "CharaIcon" }, new[] { "Member", "None" });
		foreach (Component part in new Component[] { slot.labels[1], slot.labels[2], slot.buttons[0], slot.sprites[0] }) {
			part.transform.SetParent(slot.objs[0].transform, false);
		}
		SceneParts.Set(members, "OriginalPartyIcon", slot);
		SceneParts.Set(party, "partyMemberListManager", members);

		UI_SkillLearning learning = (UI_SkillLearning)uis[(int)UIEnum.UI_TYPE.UI_SKILL_LEARNING];
		// The hero picker's result label and back button show only with the picker.
		GameObject picker = SceneParts.Obj("skillLearningObject", learning.transform);
		SceneParts.Set(learning, "skillLearningObject", picker);
		SceneParts.Set(learning, "turnButton", SceneParts.Button("turnButton", picker.transform));
		SceneParts.Set(learning, "learningLabel", SceneParts.Add<UILabel>("learningLabel", picker.transform));
		// The picker finds its icon template by this path; each icon: name, index, level and
		// result labels, its button, the button, hero and selection sprites, the NEW mark.
		GameObject charaWindow = SceneParts.Prefab("charaWindowOriginal");
		SceneParts.Add<UIScrollView>("Scroll View", charaWindow.transform);
		SceneParts.View("CharaIconButton", charaWindow.transform.Find("Scroll View"), new[] { "NameLabel", "IndexLabel", "LevelLabel", "LearningLabel" }, new[] { "CharaButton" }, new[] { "ButtonSprite", "CharaSprite", "SelectSprite" }, new[] { "NewObj" });
		SceneParts.Set(learning, "charaWindowOriginal", charaWindow);
	}
}
