/*
 * Base for character-select windows. It clones one icon button per character kind from a template
 * in the window's scroll view and keeps the icons in charaButtonIconList. The constructor lays the
 * icons out left to right, wires each click to CharaButtonPush with the icon's index, destroys the
 * template, and fills the icons from saved data through UpdateCharaWindow. Subclasses override
 * CharaButtonPush, SettingActionMark and SettingStatusText to react to selection and change
 * per-icon text. They can call SortPartyMember to move party members to the front.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectUIBase {
	
	protected GameObject charaWindow;
	protected List<ViewLabels> charaButtonIconList;
	protected const int OBJ_ACTION = 0;
	
	/// <summary>
	/// Indices into each icon's labels array; the SPRITE_ constants below index its sprites array
	/// in the same way.
	/// </summary>
	protected const int LABEL_NAME = 0;
	protected const int LABEL_INDEX = 1;
	protected const int LABEL_LEVEL = 2;
	protected const int LABEL_SKILL_LEARNING = 3;
	
	protected const int SPRITE_BUTTON = 0;
	protected const int SPRITE_CHARA = 1;
	protected const int SPRITE_SELECT = 2;
	/// <summary>
	/// Horizontal spacing between icons: icon i sits at x = -220 + i*220, so icon 0 is at -220 and
	/// icon 3 is at 440.
	/// </summary>
	private const int INTERVAL_ICON_SIZE = 220;
	private UIScrollView scrollBase;
	
	public PlayerSelectUIBase(GameObject window)
	{
		// キャラセレクトウィンドウ
		ViewLabels original = window.transform.Find("Scroll View/CharaIconButton").GetComponent<ViewLabels>();
		charaWindow = window;
		charaWindow.transform.localPosition = new Vector3(0, -15, 0);
		scrollBase = window.transform.Find("Scroll View").GetComponent<UIScrollView>();
		scrollBase.ResetPosition();
	    charaButtonIconList = new List<ViewLabels>();
		for(int count = 0; count < GameConst.CHARA_KIND_MAX; count++)
		{
			ViewLabels icon = GameObject.Instantiate(original);
			icon.transform.transform.parent = scrollBase.transform;
			icon.transform.localPosition = new Vector3(-220 + (count * INTERVAL_ICON_SIZE), 0.0f);
			// The icon and its button are named by their index, and the click handler parses the
			// button name back to an int, so renaming the button breaks that lookup.
			icon.name = "" + count;
			charaButtonIconList.Add(icon);
			
			// ボタンロジック
			UIButton button = charaButtonIconList[count].buttons[0];
			button.name = count + "";
			button.enabled = true;
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(()=>{
				int charaIndex = int.Parse(button.name);
				CharaButtonPush(charaIndex);
			}));
		}
		// The template is destroyed after cloning so it does not appear as an extra icon.
		GameObject.Destroy(original.gameObject);
		UpdateCharaWindow();
	}
	
	/// <summary>
	/// タブプッシュ(簡易実装)
	/// </summary>
	public virtual void OnWindow()
	{
		charaWindow.gameObject.SetActive(true);
	}
	/// <summary>
	/// タブ（簡易実装）
	/// </summary>
	public virtual void OffWindow()
	{
		charaWindow.gameObject.SetActive(false);
		SelectErase();
	}

	/// <summary>
	/// キャラ選択
	/// </summary>
	/// <param name='charaIndex'>
	/// 0〜6 キャラクターの種類
	/// </param>
	protected virtual void CharaButtonPush(int charaIndex)
	{
		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
	}
	
	protected void SortPartyMember()
	{
		// checkList holds the indices 0 to 6 and marks each one -1 once used, so it needs
		// CHARA_KIND_MAX to be at most 7 and saved party ids to lie in 0 to 6.
		int[] checkList = new int[7] { 0, 1, 2, 3, 4, 5, 6 };
		// カウンター表示の並びを変えるための処理
		for(int i = 0; i < GameConst.CHARA_KIND_MAX; i++) {
			ViewLabels target = null;
			int index = 0;
			
			// パーティ編成順に表示を変更していく
			if(i < GameConst.PARTY_PLAYER_MAX) {
				index = SaveLoad.Get_Party_List(i);
				checkList[index] = -1;
			}
			else {
				// 使用済み(-1)はスルー
				for(int j = 0; j < GameConst.CHARA_KIND_MAX; j++) {
					if(checkList[j] != -1) {
						index = checkList[j];
						checkList[j] = -1;
						break;
					}
				}
			}
			
			// ターゲット
			target = charaButtonIconList[index];
			
			// 位置を変更(-220が左端)
			target.transform.localPosition = 
				new Vector3((-220 + (i * INTERVAL_ICON_SIZE)), 0.0f);
		}
		scrollBase.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// ステータスウインドウの更新
	/// </summary>
	protected void UpdateCharaWindow()
	{
		// パーティー編成順番リスト
		var memberList = SaveLoad.get_player_Id_List();
		
		// 一旦すべての選択を解除
		SelectErase();
		
		// 一旦すべて見えないようにする
		foreach(ViewLabels view in charaButtonIconList) {
			// Every icon is first reset to a blank, locked look with its button disabled, so icons
			// beyond the owned list stay empty.
			view.objs[0].gameObject.SetActive(false);
			view.labels[LABEL_NAME].text = string.Empty;
			view.labels[LABEL_INDEX].text = string.Empty;
			view.labels[LABEL_LEVEL].text = string.Empty;
			view.labels[3].text = string.Empty;
			view.sprites[SPRITE_CHARA].spriteName = "close";
			view.buttons[0].enabled = false;
		}
		
		// 所持キャラを更新する
		for(int index = 0; index < memberList.Count; index++) {
			SkillFixingBase skillData = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)memberList[index]);
			charaButtonIconList[index].objs[0].gameObject.SetActive(false);
			charaButtonIconList[index].labels[LABEL_NAME].text = skillData.player_name;
			charaButtonIconList[index].labels[LABEL_INDEX].text = string.Empty;
			charaButtonIconList[index].labels[LABEL_LEVEL].text = SettingStatusText(memberList[index]);
			charaButtonIconList[index].sprites[SPRITE_CHARA].spriteName = skillData.charaIcon;
			
			UIButton button = charaButtonIconList[index].buttons[0];
			button.enabled = true;
			// Runs for each filled icon after its button is enabled, so subclasses can add marks
			// to owned characters only.
			SettingActionMark(index);
		}
	}

	/// <summary>
	/// Action表示チェック処理
	/// </summary>
	protected virtual void SettingActionMark(int index) {
	}

	/// <summary>
	/// StatusWindowの情報部分の変化したい時はここをオーバーライドして処理を変える
	/// </summary>
	protected virtual string SettingStatusText( int charaId) {
		// Default text is the character's level, for example "Lv12".
		return "Lv" + GameManager.getInstance().charaStatusSaveData.Get_player_Levels(charaId);
	}
	
	/// <summary>
	/// スキル習得チックボックスを起動
	/// </summary>
	protected void SkillLearning(int index, string msg) {
		// The label snaps to the icon's origin and then tweens up to local y 65 over 0.3 seconds,
		// so each call restarts the animation from the bottom.
		GameObject obj = charaButtonIconList[index].labels[LABEL_SKILL_LEARNING].gameObject;
		obj.transform.localPosition = new Vector3(0, 0, 0);
		iTween.MoveTo(obj, iTween.Hash("y", 65, "time", 0.3f, "islocal", true));
		charaButtonIconList[index].labels[LABEL_SKILL_LEARNING].text = msg;
	}

	/// <summary>
	/// キャラクターの選択をすべて解除する
	/// </summary>
	private void SelectErase()
	{
		foreach(ViewLabels obj in charaButtonIconList) {
		    // Hides the selection highlight sprite on every icon.
		    obj.sprites[SPRITE_SELECT].gameObject.SetActive(false);
		}
	}	
}
