using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIManager and its screens, one per UIEnum.UI_TYPE, each closed (inactive) until opened, with
/// the templates the screens clone and the speaking characters of the commentary windows.
/// </summary>
public static class UIScreens
{
	private static readonly Dictionary<UIEnum.UI_TYPE, Type> ScreenTypes = new Dictionary<UIEnum.UI_TYPE, Type> {
		{ UIEnum.UI_TYPE.UI_HOME, typeof(UI_HOME) },
		{ UIEnum.UI_TYPE.UI_BATTLE, typeof(UI_Battle) },
		{ UIEnum.UI_TYPE.UI_NEW_TITLE, typeof(UI_NewTitle) },
		{ UIEnum.UI_TYPE.UI_STORY, typeof(UI_STORY) },
		{ UIEnum.UI_TYPE.UI_TOP_STAGE_SEL, typeof(UI_TOPSTAGE_SEL) },
		{ UIEnum.UI_TYPE.UI_STAGE_SEL, typeof(UI_STAGESEL) },
		{ UIEnum.UI_TYPE.UI_YADO, typeof(UI_YADO) },
		{ UIEnum.UI_TYPE.UI_CHARA, typeof(CustomChara) },
		{ UIEnum.UI_TYPE.UI_PARTY_SELECT, typeof(UI_PARTY_SELECT) },
		{ UIEnum.UI_TYPE.UI_SKILL_LEARNING, typeof(UI_SkillLearning) },
		{ UIEnum.UI_TYPE.UI_SPECIAL_ITEM, typeof(UI_SPECIAL_ITEM) },
		{ UIEnum.UI_TYPE.UI_TOP_GACHA_SEL, typeof(UI_TOP_GACHA_SEL) },
		{ UIEnum.UI_TYPE.UI_PRIVATE_HOME, typeof(UI_PrivateHome) },
		{ UIEnum.UI_TYPE.UI_CASTLE_GACHA, typeof(UI_CASTLE_GACHA) },
		{ UIEnum.UI_TYPE.UI_TOP_SHOP_SEL, typeof(UI_TOP_SHOP_SEL) },
		{ UIEnum.UI_TYPE.UI_RANK, typeof(UI_RANK) },
		{ UIEnum.UI_TYPE.UI_SETTING, typeof(UI_SETTING) },
		{ UIEnum.UI_TYPE.UI_HELP, typeof(UI_HELP) },
		{ UIEnum.UI_TYPE.UI_ITEM_RESULT, typeof(UI_ItemResult) },
		{ UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA, typeof(UI_ItemResultGacha) },
		{ UIEnum.UI_TYPE.UI_EXP_RESULT, typeof(UI_EXP_RESULT) },
		{ UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE, typeof(UI_Auto_Result_Gage) },
		{ UIEnum.UI_TYPE.UI_GAMEOVER, typeof(UI_GAMEOVER) },
		{ UIEnum.UI_TYPE.UI_BOSS_MSG, typeof(UI_BOSS_MSG) },
	};

	private static readonly string[] CommentCharas = { "Home_Gacha1", "Home_Gacha2", "Home_Quest", "Home_Shop", "Home_Azito", "Home_Help" };

	public static void Build(DialogManager dialogs)
	{
		UIManager manager = SceneParts.Add<UIManager>("UIManager");
		UIBase[] uis = Engine.Get<UIBase[]>(manager, "uis");
		foreach (KeyValuePair<UIEnum.UI_TYPE, Type> screen in ScreenTypes) {
			uis[(int)screen.Key] = (UIBase)SceneParts.Add(screen.Key.ToString(), screen.Value, manager.transform);
			uis[(int)screen.Key].gameObject.SetActive(false);
		}

		UI_HOME home = (UI_HOME)uis[(int)UIEnum.UI_TYPE.UI_HOME];
		HelpCommentManager battleHelp = SceneParts.Add<HelpCommentManager>("HelpCommentBattle", home.transform);
		SceneParts.Wire(battleHelp);
		SceneParts.Set(home, "HelpCommentManagerObjectBattle", battleHelp);

		UI_YADO yado = (UI_YADO)uis[(int)UIEnum.UI_TYPE.UI_YADO];
		YadoCharaAction yadoAction = SceneParts.Add<YadoCharaAction>("YadoCharaAction", yado.transform);
		SceneParts.Wire(yadoAction);
		SceneParts.Set(yado, "_uiCharacterAnimationMaker", Engine.Get<UICharacterAnimationMaker>(yadoAction, "_uiCharacterAnimationMaker"));

		foreach (UIBase ui in uis) {
			SceneParts.Wire(ui);
		}

		CommentaryWindow window = SceneParts.Prefab<CommentaryWindow>("CommentaryWindow");
		SceneParts.Set(manager, "commentaryWindowPrefab", window);
		List<GameObject> charas = Engine.Get<List<GameObject>>(manager, "commentCharaPrefabs");
		foreach (string name in CommentCharas) {
			charas.Add(SceneParts.Prefab(name));
		}

		DialogBase dialog = SceneParts.Prefab<DialogBase>("Dialog");
		SceneParts.Set(dialog, "threeButtonLabels", new[] {
			SceneParts.Add<UILabel>("OneLabel", dialog.transform), SceneParts.Add<UILabel>("TwoLabel", dialog.transform), SceneParts.Add<UILabel>("ThreeLabel", dialog.transform) });
		SceneParts.Set(dialogs, "originalDigalog", dialog);
		NameDialog nameDialog = SceneParts.Prefab<NameDialog>("NameDialog");
		UIInput input = Engine.Get<UIInput>(nameDialog, "UiInput");
		input.label = Engine.Get<UILabel>(nameDialog, "NameLabel");
		SceneParts.Set(dialogs, "originalNameDigalog", nameDialog);
	}
}
