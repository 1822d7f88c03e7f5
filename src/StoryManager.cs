/*
 * Moves the saved story progress forward one step at a time. On each home entry HomeIn reads the
 * progress and may open the story or party-select window, and the boss steps wait until that boss
 * stage's level memory reaches 2. When the window closes, StoryWindowClose advances the progress
 * one step and saves it. The constructor subscribes to GameManager, its victory manager and
 * UIManager, so all three must exist first.
 */
using UnityEngine;
using System.Collections;

public class StoryManager
{
	/// <summary>
	/// Index into save_stage_levelMemory for the first boss check; the later checks use 201 to 205.
	/// </summary>
	private const int FIRST_BOSS_ID = 200;
	private GameManager _gameManager;
	public StoryManager (GameManager gameManager)
	{
		_gameManager = gameManager;
		_gameManager.OnHomeIn += HomeIn;
		_gameManager.VictoryManagerBase.OnBattleVictory += BattleVictoy;
		UIManager.getInstance ().OnOpen += UI_OpenTiming;
	
	}


	public void StoryBattleSetting()
	{
		// Remove then add keeps one handler however many battles are set up.
		BossManager.getInstance ().OnBossStart -= OnBossStart;
		BossManager.getInstance ().OnBossStart += OnBossStart;
	}

	#region ホーム画面からスタート

	private void HomeIn()
	{
		int storyProgress = SaveLoad.GetStoryProgress ();
	
	
		// Raises any progress below OPENING_END to OPENING_END, so the first home entry plays the
		// opening event; the value is read back as an int for the switch.
		if (storyProgress < (int)SaveStoryTool.STORY_PROGRESS.OPENING_END) {
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.OPENING_END);
			storyProgress = SaveLoad.GetStoryProgress ();
		}

		// From MUKURO_END_CHECK onward the tutorial help is forced to 11 on every home entry.
		if (storyProgress >= (int)SaveStoryTool.STORY_PROGRESS.MUKURO_END_CHECK) {
			SaveLoad.SetTutorialFirstHelp (11);
		}

		UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial ();

		switch ((SaveStoryTool.STORY_PROGRESS)storyProgress) {
		// OPENING_END and PARTY_SETTING_NEXT freeze the map, close home and open the story window
		// after 1 s.
		case SaveStoryTool.STORY_PROGRESS.OPENING_END:
			PlayerManagerMap.GetInstance ().OnEventStop ();
			UIManager.getInstance ().UI_Close (UIEnum.UI_TYPE.UI_HOME);
			_gameManager.StartCoroutine (StartEvent(1.0f));
			break;
		case SaveStoryTool.STORY_PROGRESS.FIRST_PARTY_SETTING:
			_gameManager.StartCoroutine (OpenStoryPartySelect (1.0f));
			break;
		case SaveStoryTool.STORY_PROGRESS.PARTY_SETTING_NEXT:
			PlayerManagerMap.GetInstance ().OnEventStop ();
			UIManager.getInstance ().UI_Close (UIEnum.UI_TYPE.UI_HOME);
			_gameManager.StartCoroutine (StartEvent(1.0f));
			break;
		// The boss steps play their event only once that stage's level memory is at least 2;
		// otherwise nothing happens and the progress waits for a later home entry.
		case SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK:
			if (SaveLoad.MySystemData.save_stage_levelMemory [FIRST_BOSS_ID] >= 2) {
				_gameManager.StartCoroutine (StartEvent (0));
			}
			break;
		case SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK:
			if (SaveLoad.MySystemData.save_stage_levelMemory [201] >= 2) {
				_gameManager.StartCoroutine (StartEvent (0));
			}
			break;
			
		case SaveStoryTool.STORY_PROGRESS.KUZIRA_END_CHECK:
			if (SaveLoad.MySystemData.save_stage_levelMemory [202] >= 2) {
				_gameManager.StartCoroutine (StartEvent (0));
			}
			break;
		case SaveStoryTool.STORY_PROGRESS.MUKURO_END_CHECK:
			if (SaveLoad.MySystemData.save_stage_levelMemory [203] >= 2) {
				_gameManager.StartCoroutine (StartEvent (0));
			}
			break;
		case SaveStoryTool.STORY_PROGRESS.MAOU_END_CHECK:
			if (SaveLoad.MySystemData.save_stage_levelMemory [204] >= 2) {
				// If stage 205 is also cleared, progress jumps to DRAGON_END_CHECK before the
				// event, so closing the window then moves DRAGON_END_CHECK to ALL_BOSS_END.
				if (SaveLoad.MySystemData.save_stage_levelMemory [205] >= 2) {
					
					SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK);
					SaveLoad.SaveAll ();
				}
					_gameManager.StartCoroutine (StartEvent (0));
			}
			break;
		case SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK:
			if (SaveLoad.MySystemData.save_stage_levelMemory [205] >= 2) {
				_gameManager.StartCoroutine (StartEvent (0));
			}
			break;
		}
	}


	#endregion

	private void BattleVictoy(StageDataBase stage)
	{

	}


	/// <summary>
	/// Reads the saved progress again and advances exactly one step, so the step that opened the
	/// window decides what closing it does.
	/// </summary>
	private void StoryWindowClose ()
	{
		int storyProgress = SaveLoad.GetStoryProgress ();
		switch ((SaveStoryTool.STORY_PROGRESS)storyProgress) {
		case SaveStoryTool.STORY_PROGRESS.OPENING_END:
			
			// The opening story hands off to the party select at once, with no delay.
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.FIRST_PARTY_SETTING);
			SaveLoad.SaveAll ();
			_gameManager.StartCoroutine (OpenStoryPartySelect (0));
			break;
		case SaveStoryTool.STORY_PROGRESS.FIRST_PARTY_SETTING:
			
			// Detaches from the party-select window so later closes of that window do not advance
			// the story.
			UI_PARTY_SELECT.main.OnClose -= StoryWindowClose;
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.PARTY_SETTING_NEXT);
			SaveLoad.SaveAll ();
			_gameManager.StartCoroutine (StartEvent (0));
			break;
		case SaveStoryTool.STORY_PROGRESS.PARTY_SETTING_NEXT:
			// Finishing the party tutorial restores home and the map, unfreezes events, grants 90
			// crystals and 30000 gold with matching item pickups, saves and shows the gacha
			// dialog.
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK);

			UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_HOME);
			PlayerManagerMap.GetInstance().SettingFirstMap ();

			PlayerManagerMap.GetInstance ().OffEventStop ();

			UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial ();

			SaveLoad.MaterialData.AddCristal (90);
			ItemManager.getInstance ().createItem (Vector3.zero, 90 , ItemMove.ITEM_TYPE.CRISTAL,false);
			SaveLoad.MaterialData.addGold (30000);
			ItemManager.getInstance ().createItem (Vector3.zero, 30000 , ItemMove.ITEM_TYPE.GOLD,false);
			SaveLoad.SaveAll ();


			DialogManager.GetInstance ().createDialog (null, "首先是扭蛋"
				, "搜索民家（扭蛋）获得道具!\n[ff0000]道具不需要装备也可以发挥效果![-]战斗力UP!\n用宝珠贿赂兵队可以得到\n开启城堡宝箱(付费扭蛋)\n的机会！"
				, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
			break;
		case SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK:
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK);
			SaveLoad.SetTutorialFirstHelp (11);
			SaveLoad.SaveAll ();
			break;
		case SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK:
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.KUZIRA_END_CHECK);
			SaveLoad.SaveAll ();
			break;
		case SaveStoryTool.STORY_PROGRESS.KUZIRA_END_CHECK:
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.MUKURO_END_CHECK);
			SaveLoad.SaveAll ();
			break;
		case SaveStoryTool.STORY_PROGRESS.MUKURO_END_CHECK:
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.MAOU_END_CHECK);
			SaveLoad.SaveAll ();
			break;
		case SaveStoryTool.STORY_PROGRESS.MAOU_END_CHECK:
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK);
			SaveLoad.SaveAll ();
			break;
		case SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK:
			SaveLoad.SetStoryProgress (SaveStoryTool.STORY_PROGRESS.ALL_BOSS_END);
			SaveLoad.SaveAll ();
			break;
		// ALL_BOSS_END is the last step, and closing the window changes nothing.
		case SaveStoryTool.STORY_PROGRESS.ALL_BOSS_END:
			break;
		}
	}


	private void UI_OpenTiming(UIEnum.UI_TYPE type , UIBase uiObj)
	{
	}


	private void OnBossStart()
	{
		//ボス戦開始時
	}


	/// <summary>
	/// Removing the handler before adding it keeps exactly one StoryWindowClose on the window,
	/// however many times the event opens.
	/// </summary>
	private IEnumerator StartEvent(float timer)
	{
		yield return new WaitForSeconds (timer);
		UIBase storyUI = UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_STORY);
		storyUI.OnClose -= StoryWindowClose;
		storyUI.OnClose += StoryWindowClose;
	}

	/// <summary>
	/// Waits, swaps home for the party select in story mode, and attaches the close handler once in
	/// the same way as StartEvent.
	/// </summary>
	private IEnumerator OpenStoryPartySelect(float timer)
	{
		//##PartySelectモードのオープンイベント
		yield return new WaitForSeconds (timer);
		UIManager.getInstance ().UI_Close (UIEnum.UI_TYPE.UI_HOME);
		UI_PARTY_SELECT partySelect = UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_PARTY_SELECT).GetComponent<UI_PARTY_SELECT> ();
		partySelect.StoryPartySelect ();

		partySelect.OnClose -= StoryWindowClose;
		partySelect.OnClose += StoryWindowClose;
	}

	#region どこに行くかのスイッチ


	/// <summary>
	/// Each route helper sends one RouteManager story request and then reopens the home UI.
	/// </summary>
	private void YadoGoStory()
	{
		PlayerManagerMap.GetInstance ().OffEventStop ();
		RouteManager.GetInstance ().StoryYadoGo ();
		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_HOME);
	}

	private void BattleGo()
	{
		RouteManager.GetInstance ().StoryBattleGo ();
		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_HOME);
	}


	private void BossGo()
	{
		RouteManager.GetInstance ().StoryBossBattleGo ();
		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_HOME);
	}

	private void TutorialEnd()
	{
		RouteManager.GetInstance ().TutorialEnd ();
		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_HOME);
	}


	#endregion


}
