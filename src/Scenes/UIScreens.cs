/*
 * Builds the scene's UI: a UIManager whose uis array gets one screen object per entry of
 * ScreenTypes, each made inactive so it starts closed. Fields that must point at particular
 * objects are then set by hand, and the screen builders are run on the same array. Only after that
 * does SceneParts.Wire fill each screen's remaining empty fields. Wire skips fields that already
 * hold a value, so every hand-made link must come before the Wire loop. Last, the manager gets its
 * commentary templates and the DialogManager gets its dialog templates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIManager and its screens, one per UIEnum.UI_TYPE, each closed (inactive) until opened, with
/// the templates the screens clone and the speaking characters of the commentary windows.
/// </summary>
public static class UIScreens
{
	/// <summary>
	/// Build uses each key twice: as the index into uis and, through ToString, as the screen
	/// object's name. The cast in Build needs each value type to derive from UIBase.
	/// </summary>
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

	/// <summary>
	/// UIManager.CreateCommentChara looks these prefabs up by object name, so these are the names
	/// its callers ask for.
	/// </summary>
	private static readonly string[] CommentCharas = { "Home_Gacha1", "Home_Gacha2", "Home_Quest", "Home_Shop", "Home_Azito", "Home_Help" };

	public static void Build(DialogManager dialogs)
	{
		UIManager manager = SceneParts.Add<UIManager>("UIManager");
		// This array is filled in place and never set back, so the screens reach the manager only
		// through this reference.
		UIBase[] uis = Engine.Get<UIBase[]>(manager, "uis");
		foreach (KeyValuePair<UIEnum.UI_TYPE, Type> screen in ScreenTypes) {
			uis[(int)screen.Key] = (UIBase)SceneParts.Add(screen.Key.ToString(), screen.Value, manager.transform);
			// Deactivated at once, so UIManager.UI_Open is what first shows a screen and runs its
			// OnStart.
			uis[(int)screen.Key].gameObject.SetActive(false);
		}

		UI_HOME home = (UI_HOME)uis[(int)UIEnum.UI_TYPE.UI_HOME];
		// The battle's helper shows only with the battle screen.
		HelpCommentManager battleHelp = SceneParts.Add<HelpCommentManager>("HelpCommentBattle", uis[(int)UIEnum.UI_TYPE.UI_BATTLE].transform);
		// Wired before home takes it, so the helper is complete when handed over.
		SceneParts.Wire(battleHelp);
		SceneParts.Set(home, "HelpCommentManagerObjectBattle", battleHelp);
		UI_HOME_UnderUI under = SceneParts.Add<UI_HOME_UnderUI>("underUI", home.transform);
		// The under bar's template has 2 labels, one UnderButton, 1 sprite and 1 obj.
		SceneParts.Set(under, "OriginalButton", SceneParts.View("OriginalButton", under.transform, SceneParts.Names("label", 2), new[] { "UnderButton" }, SceneParts.Names("sprite", 1), SceneParts.Names("obj", 1)));
		SceneParts.Set(home, "underUI", under);

		UI_YADO yado = (UI_YADO)uis[(int)UIEnum.UI_TYPE.UI_YADO];
		YadoCharaAction yadoAction = SceneParts.Add<YadoCharaAction>("YadoCharaAction", yado.transform);
		// Wire must run first, because it is what creates the action's animation maker; yado then
		// shares that same instance instead of getting its own.
		SceneParts.Wire(yadoAction);
		SceneParts.Set(yado, "_uiCharacterAnimationMaker", Engine.Get<UICharacterAnimationMaker>(yadoAction, "_uiCharacterAnimationMaker"));

		UI_STAGESEL stageSel = (UI_STAGESEL)uis[(int)UIEnum.UI_TYPE.UI_STAGE_SEL];
		// A stage row has 4 labels, a stage button with a reset button, and 1 sprite.
		ViewLabels stageRow = SceneParts.View("StageOriginal", stageSel.transform, SceneParts.Names("label", 4), new[] { "StageButton", "ResetButton" }, SceneParts.Names("sprite", 1));
		// The row's reset button sits on its stage button, which the list names after the row.
		stageRow.buttons[1].transform.SetParent(stageRow.buttons[0].transform, false);
		SceneParts.Set(stageSel, "StageOriginal", stageRow);
		// The list shows one of two button groups: the normal one, or the training one with its shuffle.
		GameObject normalButtons = SceneParts.Obj("NormalButtons", stageSel.transform);
		SceneParts.Set(stageSel, "NormalButtons", normalButtons);
		SceneParts.Set(stageSel, "CloseButton", SceneParts.Button("CloseButton", normalButtons.transform));
		GameObject randomButtons = SceneParts.Obj("RandomButtons", stageSel.transform);
		SceneParts.Set(stageSel, "RandomButtons", randomButtons);
		SceneParts.Set(stageSel, "CloseButton_Random", SceneParts.Button("CloseButton_Random", randomButtons.transform));
		SceneParts.Set(stageSel, "RandomButton_Random", SceneParts.Button("RandomButton_Random", randomButtons.transform));
		// The timer label sits inside the training group, so it shows and hides with that group.
		SceneParts.Set(stageSel, "RandomTimerLabel", SceneParts.Add<UILabel>("RandomTimerLabel", randomButtons.transform));
		CustomChara chara = (CustomChara)uis[(int)UIEnum.UI_TYPE.UI_CHARA];
		// The skill row template has 10 labels, LevelUp and Detail buttons, 3 sprites and 1 obj.
		SceneParts.Set(chara, "skillButtonOriginal", SceneParts.View("skillButtonOriginal", chara.transform, SceneParts.Names("label", 10), new[] { "LevelUpButton", "DetailButton" }, SceneParts.Names("sprite", 3), SceneParts.Names("obj", 1)));
		// Runs before the Wire loop, so the battle panels set here are left as they are.
		BattleScreen((UI_Battle)uis[(int)UIEnum.UI_TYPE.UI_BATTLE]);
		UI_TOPSTAGE_SEL topStage = (UI_TOPSTAGE_SEL)uis[(int)UIEnum.UI_TYPE.UI_TOP_STAGE_SEL];
		SceneParts.Set(topStage, "HelpButtons", HelpButtons(topStage, 5));
		// The marks beside the normal, boss, training and revenge buttons.
		SceneParts.Set(topStage, "ActionMarks", new List<GameObject>(Array.ConvertAll(new[] { "NormalMark", "BossMark", "SpecialMark", "RevengeMark" }, n => SceneParts.Obj(n, topStage.transform))));
		SceneParts.Set(yado, "HelpButtons", HelpButtons(yado, 4));

		// These builders run before Wire, so any field they set stays and only what they leave
		// empty is filled.
		GachaScreens.Build(uis);
		RankSettingScreens.Build(uis);
		CampScreens.Build(uis);
		BattleScreens.Build(uis);
		// Wire calls GetType on its owner, so by this point each slot of uis must hold a screen.
		foreach (UIBase ui in uis) {
			SceneParts.Wire(ui);
		}
		UI_PARTY_SELECT party = (UI_PARTY_SELECT)uis[(int)UIEnum.UI_TYPE.UI_PARTY_SELECT];
		// The buttons manager must exist by now, so this line has to come after the Wire loop.
		Engine.Get<PartySelectButtonsManager>(party, "partySelectButtonsManager").gameObject.AddComponent<UICharacterAnimationMaker>();

		CommentaryWindow window = SceneParts.Prefab<CommentaryWindow>("CommentaryWindow");
		window.gameObject.AddComponent<UIPanel>();
		// UIManager.CreateCommentaryWindow clones this template under a given parent.
		SceneParts.Set(manager, "commentaryWindowPrefab", window);
		// The manager's own list is appended to in place.
		List<GameObject> charas = Engine.Get<List<GameObject>>(manager, "commentCharaPrefabs");
		foreach (string name in CommentCharas) {
			charas.Add(SceneParts.Prefab(name));
		}

		// Fields are set by name, so these strings must match DialogManager's field names exactly
		// as written.
		SceneParts.Set(dialogs, "originalDigalog", Dialog<DialogBase>("Dialog"));
		NameDialog nameDialog = Dialog<NameDialog>("NameDialog");
		// The name dialog answers with yes or no only.
		Engine.Get<GameObject>(nameDialog, "OkObj").SetActive(false);
		Engine.Get<GameObject>(nameDialog, "ThreeButtonObj").SetActive(false);
		// UIInput writes its value, or its default text, into this label, so typing a name updates
		// NameLabel.
		Engine.Get<UIInput>(nameDialog, "UiInput").label = Engine.Get<UILabel>(nameDialog, "NameLabel");
		SceneParts.Set(dialogs, "originalNameDigalog", nameDialog);
	}

	// A screen's help buttons; the screen names each after its index.
	private static List<UIButton> HelpButtons(UIBase screen, int count)
	{
		List<UIButton> buttons = new List<UIButton>();
		// The buttons sit under one "Help" holder and are named Help0 to Help(count-1), so a count
		// of 5 gives Help0 to Help4.
		GameObject help = SceneParts.Obj("Help", screen.transform);
		for (int i = 0; i < count; i++) {
			buttons.Add(SceneParts.Button("Help" + i, help.transform));
		}
		return buttons;
	}

	// The dialog's button rows: the dialog shows one of them, with its buttons inside.
	private static T Dialog<T>(string name) where T : DialogBase
	{
		T dialog = SceneParts.Prefab<T>(name);
		string[][] rows = { new[] { "YesNoObj", "YesButton", "NoButton" }, new[] { "OkObj", "OkButton" }, new[] { "ThreeButtonObj", "OneButton", "TwoButton", "ThreeButton" } };
		foreach (string[] row in rows) {
			// row[0] names the row's holder object and the rest name its buttons. Reparenting each
			// button under its row means hiding the row hides its buttons too.
			Transform rowObj = Engine.Get<GameObject>(dialog, row[0]).transform;
			for (int i = 1; i < row.Length; i++) {
				Engine.Get<UIButton>(dialog, row[i]).transform.SetParent(rowObj, false);
			}
		}
		UILabel[] labels = new UILabel[3];
		for (int i = 0; i < labels.Length; i++) {
			// rows[2][i + 1] runs over OneButton, TwoButton and ThreeButton for i from 0 to 2, so
			// each of those buttons carries its own label.
			labels[i] = Engine.Get<UIButton>(dialog, rows[2][i + 1]).gameObject.AddComponent<UILabel>();
		}
		SceneParts.Set(dialog, "threeButtonLabels", labels);
		return dialog;
	}

	// The battle screen's panels: the speed and auto buttons, the life bars, and the template of a
	// hero's special panel with its skill icons.
	private static void BattleScreen(UI_Battle battle)
	{
		foreach (string name in new[] { "speedButton", "autoButton" }) {
			// Each panel is a view with one label and one button, both named after the field, plus
			// a sprite on the view itself; passing null for sprites gives it an empty sprite
			// array.
			ViewLabels button = SceneParts.View(name, battle.transform, SceneParts.Names("label", 1), new[] { name }, null);
			button.gameObject.AddComponent<UISprite>();
			SceneParts.Set(battle, name, button);
		}
		foreach (string name in new[] { "PlayerLifeViews", "EnemyLifeViews" }) {
			// Names gives, for example, PlayerLifeViewsLabel, PlayerLifeViewsLabel1 and
			// PlayerLifeViewsLabel2; of the 3 sprites, only sprites[2] flashes.
			ViewLabels bar = SceneParts.View(name, battle.transform, SceneParts.Names(name + "Label", 3), null, SceneParts.Names("sprite", 3));
			bar.sprites[2].gameObject.AddComponent<FlashIcon>();
			SceneParts.Set(battle, name, bar);
		}
		// The special panel has labels special, special1 and special2, 2 sprites with sprites[1]
		// flashing, and 3 objs.
		ViewLabels special = SceneParts.View("originalPlayerSpecialSkill", battle.transform, SceneParts.Names("special", 3), new[] { "SpecialButton" }, SceneParts.Names("sprite", 2), SceneParts.Names("obj", 3));
		special.sprites[1].gameObject.AddComponent<FlashIcon>();
		// objs[1] doubles as a small view whose only sprite is the skill icon.
		ViewLabels skillIcon = special.objs[1].AddComponent<ViewLabels>();
		skillIcon.sprites = new[] { SceneParts.Add<UISprite>("SkillIcon", skillIcon.transform) };
		SceneParts.Set(battle, "originalPlayerSpecialSkill", special);
	}
}
