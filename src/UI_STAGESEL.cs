/*
 * Drives a scrollable stage-selection panel that lists stages of one selection type (normal,
 * random, raid or boss) as rows reused from a pool of copies of a template row. SetUpList chooses
 * the type, then fills stageIdList, redraws every row with UpdateStageWindow, and writes
 * item-completion percentages. Move and a one-second coroutine (random type only) refresh timers
 * and the shuffle button. Row buttons open dialogs whose answers come back by name to goStage,
 * ResetStage or DialogEnd. nowSelectStageId carries the chosen stage from the click to those
 * callbacks.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_STAGESEL : UIBase
{

    /// <summary>
    /// メインの取得先
    /// </summary>
    public static UI_STAGESEL main;

    //-----------------------表示ラベル関連-----------------------

    [SerializeField]
    ViewLabels StageOriginal;

    [SerializeField]
	UIScrollView StageScroll;

	[SerializeField]
	UIButton	CloseButton_Random;

	[SerializeField]
	UIButton RandomButton_Random;

	[SerializeField]
	UILabel RandomTimerLabel;

	[SerializeField]
	UIButton	CloseButton;

	[SerializeField]
	GameObject	NormalButtons;

	[SerializeField]
	GameObject	RandomButtons;

	[SerializeField]
	GameObject NotStageMsg;

	[SerializeField]
	UILabel	TitleText;
	
	[SerializeField]
	UILabel	ResetNumText;
	
	//ステージ説明文を複数表示する
	List<ViewLabels> _stageViewList;

	//-----------------------表示ラベル関連-----------------------

	//-----------------------選択したステージ-----------------------
	
	int nowSelectStageId;

	//-----------------------選択したステージ-----------------------
	
	//===================ステージ選択のタイプ====================
	public enum STAGE_SELECT_TYPE
	{
		NORMAL, 
		RANDOM, 
		RAID,
		BOSS
	};
	
		

	
	//======================ランダム===================
	bool ShuffleOk;

	#region private変数

	/// <summary>
	/// Indices into ViewLabels.labels, shared by UpdateStageWindow, UpdateStageTimer and
	/// UnderItemCompletePar.
	/// </summary>
	const int Label_StageName = 0;
	const int Label_BattlePower = 1;
	const int Label_UnderVal = 2;

	/// <summary>
	/// Row l of the pool always shows stageIdList[l], so every method that draws rows walks this
	/// list.
	/// </summary>
	List <int> stageIdList = new List<int>();

	
	//----------------------共通部分-----------------------

    public bool IsCloseOpenTopStageSelect = true;

	/// <summary>
	/// 選択したタイプを記録する。シャッフル用
	/// </summary>
	STAGE_SELECT_TYPE _selectStageType;

	StageDataSaveLoad _stageDataSaveLoad;
	SaveLoadMaterial saveloadMaterial;

	#endregion

	/// <summary>
	/// At most one timer runs, because OpenMove and Close both stop it before anything else.
	/// </summary>
	Coroutine timerUpdateCoroutine;

	
	public Action OnStageSelect;
	
	/// <summary>
	/// Start
	/// </summary>
	/// <param name="manager">Manager.</param>
	public override void OnStart (UIManager manager)
	{
		main = this;

		type = UIEnum.UI_TYPE.UI_STAGE_SEL;
		// This must exist before the shuffle below, because the shuffle goes through SetUpList and
		// WindowObjCreate, which fill this pool.
		_stageViewList = new List<ViewLabels> ();
		
		_stageDataSaveLoad = GameManager.getInstance().stageDataSaveLoad;

		saveloadMaterial = SaveLoad.MaterialData;

		StageOriginal.gameObject.SetActive (false);
		
		// The saved random list is only shuffled here when it is empty; ShuffleRandomStage also
		// redraws the panel through SetUpList.
		if (_stageDataSaveLoad.GetRandomStage ().Count == 0) 
		{
			ShuffleRandomStage(true);

			stageIdList = SaveLoad.getRaidStageList ();
		}


		CloseButton_Random.onClick.Clear ();
		CloseButton_Random.onClick.Add (new EventDelegate (() => {

			CloseAction();
		}));
		
		CloseButton.onClick.Clear ();
		CloseButton.onClick.Add (new EventDelegate (() => {

			CloseAction();
		}));

		RandomButton_Random.onClick.Clear ();
		RandomButton_Random.onClick.Add (new EventDelegate (() => {
			
			// ShuffleOk is refreshed only by updateRandomOk in Move, so it reflects the state as
			// of the last Move.
			if (ShuffleOk) {

				SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1f, 0.8f);

				// This already rebuilds the list and rows for the current type; UpdateStageIdList
				// below then replaces stageIdList with that type's list again before the second
				// redraw.
				ShuffleRandomStage(false);
				
				stageIdList = SaveLoad.getRaidStageList ();
				
				UpdateStageIdList ();
				
				UpdateStageWindow ();

			} else {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1f, 0.8f);
			}
		}));

		base.OnStart(manager);
	}

	void CloseAction()
	{
		Close();

        // When false, closing just hides this panel and opens no other panel.
        if (IsCloseOpenTopStageSelect)
        {
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL);
        }
	}

	/// <summary>
	/// 移動した
	/// </summary>
	public override void OpenMove()
	{
		StageScroll.ResetPosition ();

		//検証チェックのため、できるだけはやくやる
		_stageDataSaveLoad.CheckStageReset ();
		
		transform.localPosition = new Vector3 (0, 0, 0);
		
		//各表示系を表示なしに
		RandomButtons.gameObject.SetActive (false);
		NormalButtons.gameObject.SetActive (false);
		NotStageMsg.gameObject.SetActive(false);
		
		base.OpenMove();
		
		StopUpdateTimer();

		// Only the random type needs per-second updates, because only its rows show reset
		// countdowns.
		if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
		{
			timerUpdateCoroutine = StartCoroutine(UpdateTimer());
		}
	}

	
	IEnumerator UpdateTimer()
	{
		WaitForSeconds wfs = new WaitForSeconds(1);

		// Loops until StopUpdateTimer stops it; it never ends by itself.
		while(true)
		{
			UpdateStageTimer();
			yield return wfs;
		}
	}

	void StopUpdateTimer()
	{
		if (timerUpdateCoroutine != null)
		{
			StopCoroutine(timerUpdateCoroutine);
			timerUpdateCoroutine = null;
		}
	}

	/// <summary>
	/// タイプ別のステージを格納しる
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetUpList(STAGE_SELECT_TYPE type)
	{
		// Steps run in this order: first the button group, then the row pool, then the id list,
		// the row contents and finally the completion labels that draw on that list.
		_selectStageType = type;
		
		//各表示系を表示なしに
		switch (_selectStageType)
		{
		case STAGE_SELECT_TYPE.NORMAL:
		case STAGE_SELECT_TYPE.RAID:
		case STAGE_SELECT_TYPE.BOSS:
			NormalButtons.gameObject.SetActive (true);
			break;
		case STAGE_SELECT_TYPE.RANDOM:
			RandomButtons.gameObject.SetActive (true);
			break;
		}

		//出せるWindowがなかったら出す
		WindowObjCreate ();
		
		UpdateStageIdList ();
		
		UpdateStageWindow ();

		UnderItemCompletePar ();
	}

	
	//ステージ数を出す
	void WindowObjCreate() {

		//０なら出しとくぜ
		if (_stageViewList.Count == 0) {

			// The rows are a pool built only while the list is empty, one per stage of the master,
			// so any list of stages fits. They sit 160 units apart, so row 3 is at y = -480.
			int stageNum = StageDataBaseManager.getInstance().GetStageList().Count;

			for (int i = 0; i <stageNum; i++) 
			{
				var label = Instantiate<ViewLabels> (StageOriginal );

				// Parented first, so the position and scale set next are local to the scroll view
				// content.
				label.transform.parent = StageScroll.transform;

				label.transform.localPosition = new Vector3(-325, i * -160, 0);

				label.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

				label.gameObject.SetActive(false);

				_stageViewList.Add(label);
			}
		}
	}

	void UpdateStageIdList ()
	{
		switch (_selectStageType) {
		case STAGE_SELECT_TYPE.NORMAL: {
			// ConvertAll returns a new list, so reordering it later does not touch the master
			// data.
			this.stageIdList = StageDataBaseManager.getInstance ().GetStageList (StageDataBase.STAGE_RANK.NORMAL).ConvertAll<int> (x => x.stageId);
			
			TitleText.text = StageDataBase.StageLankText [0];
			break;
		}
		case STAGE_SELECT_TYPE.RANDOM: 
			{
				this.stageIdList = _stageDataSaveLoad.GetRandomStage();
				
				TitleText.text = StageDataBase.StageLankText[1];
				break;
			}
		case STAGE_SELECT_TYPE.RAID: 
			{
				this.stageIdList = SaveLoad.getRaidStageList ();
				
				TitleText.text = StageDataBase.StageLankText[2];
				break;
			}
		case STAGE_SELECT_TYPE.BOSS: 
			{
				this.stageIdList = StageDataBaseManager.getInstance().GetStageList(StageDataBase.STAGE_RANK.BOSS).ConvertAll<int>(x => x.stageId);

				List<int> alreadyCompleteIds = new List<int>() {};
				
				// Moves cleared boss stages to the end and keeps the order of the others. Example:
				// [A,B,C] with B cleared; at i=1 B is removed and appended, giving [A,C,B]. Then i
				// is stepped back and the limit drops to 2, so C is checked next and B is not
				// checked again.
				for (int CompletedSortNum = this.stageIdList.Count, i = 0; i < CompletedSortNum; i++)
				{
					// Stops once a stage that was already moved reaches the scan position, so no
					// stage is moved twice.
					if (alreadyCompleteIds.Contains(stageIdList[i])) break;
					
					if (StageDataBaseManager.getInstance().IsBossStageNotClear(this.stageIdList[i]) == false)
					{
						int stageId = this.stageIdList[i];
					
						this.stageIdList.Remove(stageId);
					
						this.stageIdList.Add(stageId);
					
						alreadyCompleteIds.Add(stageId);
					
					
						i--;
						CompletedSortNum--;
					}
				}

				TitleText.text = "BOSS";
				break;
			}
		
		
		}
	}



	public override void Close ()
	{
		// Stops the timer before the base close, so no tick touches a hidden panel.
		StopUpdateTimer();

		base.Close ();
	}

	/// <summary>
	/// Move this instance.　ボタンに反映するかどうか
	/// </summary>
	public override void Move()
	{

		//ランダム用のボタンの有効化、あるいは、無効化
		updateRandomOk ();
		
		//全ての移動に対応した
		UpdateStageTimer();
		
		
		base.Move();
	}

	/// <summary>
	/// ステージ系のWindowを更新する
	/// </summary>
	void UpdateStageWindow()
	{

		// The message is only turned off in OpenMove, so here it is only ever switched on.
		if (this.stageIdList.Count == 0)
		{
			NotStageMsg.gameObject.SetActive(true);
		}

		//全ステージ系を非表示
		for (int i = 0; i < _stageViewList.Count;i++) 
		{
			// Every pooled row is hidden first, so rows past the end of a shorter list stay
			// hidden.
			_stageViewList[i].gameObject.SetActive(false);
		}
		
		Color color = new Color(0.3f,0.3f,0.3f);
		//表示するところを設定
		for (int l = 0; l < stageIdList.Count; l++)
		{
			// There is a row object for every stage of the master, so every entry has one here and
			// in UpdateStageTimer and UnderItemCompletePar.
			ViewLabels temp = _stageViewList[l];
			
			//有効化
			temp.gameObject.SetActive(true);
			
			// Stays false for locked or already-defeated stages, which hides both row buttons
			// further down.
			bool ButtonActive = false;
			//解放ステージメッセージを無しに
			
			UISprite ResetSprite = temp.sprites[0];
			
			ResetSprite.gameObject.SetActive(false);
			
			UILabel ButtonLabel = temp.labels[3];
			
			StageDataBase tempSD = StageDataBaseManager.getInstance().GetStage(this.stageIdList[l]);

			if (tempSD == null)
			{
				Library.LogError("stageidError "+ this.stageIdList[l]);
			}
			
			string showString = string.Empty;
			//ランダムだった場合、対挑戦回数を追加する
			if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
			{
				//限定ステージ
				int PlayNum = _stageDataSaveLoad.GetStagePlayNum(tempSD.stageId);
				
				string playNumColor = "000000";
				
				// Shows how many of 3 tries remain: PlayNum 1 shows 2, and from 3 upward the text
				// turns red and may go negative.
				if (PlayNum >= 3)
				{
					playNumColor = "ff0000";
				}
				//可挑戦回数	表示
				showString = "[" + playNumColor+"]"+"可挑战次数"+(3 - PlayNum)+"　";
			}

			
			
			
			//プレーできないステージ
			if (StageDataBaseManager.getInstance().IsPlayOkStage(tempSD.stageId, false) == false) {
				
				//フレーとうしでも知りたいので実データ入れとく

				string openStageName = StageDataBaseManager.getInstance().GetStage(tempSD.StageLvOpen.StageId).stageName;

				temp.labels[Label_StageName].text = "[444444]开放条件:" + openStageName + "Lv" + tempSD.StageLvOpen.StageLevel;
					
				
				//不明に設定しておく
				temp.labels[Label_BattlePower].text = "??????";
			}
			//RaidBossの条件
			else if(_selectStageType == STAGE_SELECT_TYPE.BOSS && (StageDataBaseManager.getInstance().IsBossStageNotClear(tempSD.stageId) == false))
			{
				temp.labels[Label_StageName].text = "[444444]" + tempSD.stageName + "已讨伐";
				
				temp.labels[Label_BattlePower].text = string.Empty;
			}
			else
			{

				//まだまだできるステージ
				int nowLv = _stageDataSaveLoad.GetStageLevel(tempSD.stageId);
				// The current level is shown, but battle power is computed from the level that
				// GetStageLevelToStageTypeVal returns.
				int selectLv = _stageDataSaveLoad.GetStageLevelToStageTypeVal(tempSD.stageId);
				temp.labels[Label_StageName].text = "[000000]" + tempSD.stageName + "[ff00ff]Lv" + nowLv;
				
				

				string c = "[ffffff]";
				
				long StageBattlePower = StageCalculate.CalcStageBattlePower(selectLv, tempSD);
		
				long NowPlayerBattlePower = SaveLoad.CalculationBattlePoint();

				// Example with a player at 1000: a stage at 1200 is red, 600 is yellow (600 ≥
				// 500), 400 keeps white. Halving uses integer division, so 1001 gives 500.
				if (StageBattlePower >= NowPlayerBattlePower)
				{
					c = "[ff0000]";
				}
				else if (StageBattlePower >= (NowPlayerBattlePower / 2))
				{
					c = "[ffff00]";
				}

				showString = showString + ("[000000]" + "战斗力" + c + StageCalculate.CalcStageBattlePower(selectLv,tempSD)+"[-]");

				//可挑戦回数	
				temp.labels[Label_BattlePower].text = showString;
				ButtonActive = true;
			}


			//クリアした場合、
			
			if (ButtonActive) {
				
				
				
				//-------------------ボタン決定だういうふうに変更-------------
				
				UIButton Ubutton = temp.buttons[0];
				
				// The row index is kept in the button name and parsed back on click, so the
				// handler reads stageIdList as it is at click time.
				Ubutton.name = l + string.Empty;
				
				temp.buttons[0].gameObject.SetActive (true);
				
				//-------------------ボタン決定だういうふうに変更-------------
				
				//決定時
				temp.buttons [0].onClick.Clear ();
				temp.buttons[0].onClick.Add (new EventDelegate (() => {

					int index = int.Parse(Ubutton.name);

					
					
					StageDataBase StageData = StageDataBaseManager.getInstance().GetStage(this.stageIdList[index]);

					//ダイアログを出すか出さないか
					if (_selectStageType == STAGE_SELECT_TYPE.RANDOM  && _stageDataSaveLoad.IsPlayRandomStage(StageData.stageId) == false)
					{
						DialogBase d = DialogManager.GetInstance ().createDialog (this.gameObject,StageData.stageName,
						                                                           "" + StageData.detail + "\n\n这个关卡暂时无法挑战",
						                                                           DialogBase.DIALOG_TYPE.OK,
						                                                           DialogBase.SCREEN_SIZE.S);

						d.SetScreenSize(DialogBase.SCREEN_SIZE.S);
						
						return;
					}


					nowSelectStageId = StageData.stageId;

					int StageLvMemory = _stageDataSaveLoad.GetStageLevelMemory (StageData.stageId);
					
					string levelMemoryText = "[过去最高的通关Lv" +StageLvMemory+"]";
					

					DialogBase dialog = DialogManager.GetInstance ().createDialog (this.gameObject, StageData.stageName,
					                                                         "" + StageData.detail + "\n" + levelMemoryText +"\n要前往这个关卡吗？",
					                                                         DialogBase.DIALOG_TYPE.YES_NO,
					                                                         DialogBase.SCREEN_SIZE.S);
					
					// goStage and DialogEnd are not called anywhere in this class; the dialog
					// reaches them by these names.
					dialog.setSendMsg ("goStage", "DialogEnd");
					dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
					// Moves the panel off screen while the dialog is up; DialogEnd moves it back.
					this.transform.localPosition = new Vector3 (2000, 0, 0);

				})
				);

				switch (this._selectStageType)
				{
				case STAGE_SELECT_TYPE.NORMAL:
				case STAGE_SELECT_TYPE.RAID:
				case STAGE_SELECT_TYPE.RANDOM:
					//------------リセットボタン------------
					
					temp.buttons[1].gameObject.SetActive(true);
					
					temp.buttons[1].onClick.Clear();
					
					
					UISprite spriteButton = temp.buttons[1].GetComponent<UISprite>();

					// Reset is only offered from level 2 upward; lower levels get a greyed,
					// disabled button.
					if (this._stageDataSaveLoad.GetStageLevel(this.stageIdList[l]) >= 2)
					{

						spriteButton.color = new Color(1, 1, 1);

						
						temp.buttons[1].enabled = true;
						
						temp.buttons[1].onClick.Add (new EventDelegate (() => {
							
							int index = int.Parse(Ubutton.name);
							
							StageDataBase StageData = StageDataBaseManager.getInstance().GetStage(stageIdList[index]);
							
							
							nowSelectStageId = StageData.stageId;

							string str = string.Empty;

							//ダイアログを出すか出さないか
							bool isFreeReset = _stageDataSaveLoad.IsFreeReset();

							// The dialog gets its text and the ResetStage callback only when a
							// free reset remains.
							if (isFreeReset)
							{
								str = "要重置此关卡的Lv吗？\n感觉难度吃不消的时候就重置Lv吧！\n[000fff]※每天可重置5次";
							}

							DialogBase dialog = DialogManager.GetInstance ().createDialog (this.gameObject,StageData.stageName,
							                                                               str,
							                                                               DialogBase.DIALOG_TYPE.YES_NO,
							                                                               DialogBase.SCREEN_SIZE.S);

							if (isFreeReset)
							{
								dialog.setSendMsg ("ResetStage", "DialogEnd");
							}
							
							dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
							// 移動できるなら
							this.transform.localPosition = new Vector3 (2000, 0, 0);
							
							
							
						}));
						

						
						//無料でボタンで押せるなら
						if (_stageDataSaveLoad.IsFreeReset())
						{
							ButtonLabel.text = "重置Lv";
							
							ResetSprite.gameObject.SetActive(false);
						}
						else 
						{
							// Over the daily free limit, the button keeps its handler but is
							// greyed and disabled.
							spriteButton.color = color;

							temp.buttons[1].enabled = false;
							
							ButtonLabel.text = string.Empty;
						}
					}
					else
					{
						spriteButton.color = color;
						
						ButtonLabel.text = string.Empty;
						
						ResetSprite.gameObject.SetActive(false);

						temp.buttons[1].enabled = false;
					}
					break;
					//------------リセットボタン------------
					
				default:
					// Boss rows never show a reset button.
					temp.buttons[1].gameObject.SetActive(false);
					break;
					
					
				}
				
				
				//------------ボタン関係------------
				

				
				
				
			} else {
				
				temp.buttons[0].gameObject.SetActive(false);
				
				temp.buttons[1].gameObject.SetActive(false);
				
			}
			
			// The row was already activated at the top of the loop; the second call changes
			// nothing.
			temp.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 協力部分の更新かけたいので新たにおいた
	/// </summary>
	void UpdateStageTimer()
	{
		//表示・非表示系替わる可能性が無いやつは尽く外に出す事で対策してる

		for (int l = 0; l < stageIdList.Count; l++) 
		{
			ViewLabels temp = _stageViewList[l];
			
			//1,石レベルでない場合のみ残り秒数表示
			if (_selectStageType == STAGE_SELECT_TYPE.RANDOM && _stageDataSaveLoad.GetStageLevel(this.stageIdList[l]) >= 2 && _stageDataSaveLoad.GetStagePlayTime(this.stageIdList[l]) != 0) 
			{	
				temp.labels[Label_UnderVal].text = "离重置还有" + _stageDataSaveLoad.GetStageTimeSpanMsg(this.stageIdList[l]);
			} 
			else if(_selectStageType == STAGE_SELECT_TYPE.RANDOM || _selectStageType == STAGE_SELECT_TYPE.BOSS)
			{
				temp.labels[Label_UnderVal].text = string.Empty;
			}
		}

		if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
		{
			// Called on every tick, so a reset that falls due is applied while the panel is open.
			_stageDataSaveLoad.CheckStageReset ();
		}
		
		


		//リセットボタンの残りの回数
		ResetNumText.text = "[000000]" + "今天可重置Lv的次数" + "\u00A0\u00A0[0000ff]" + _stageDataSaveLoad.GetFreeResetNum()+"回" ;
	}

	void UnderItemCompletePar()
	{
		for (int l = 0; l < stageIdList.Count; l++) 
		{
			ViewLabels temp = _stageViewList[l];
			
			// Only normal and raid rows show completion; UpdateStageTimer clears this label for
			// the other types.
			if (_selectStageType == STAGE_SELECT_TYPE.NORMAL || _selectStageType == STAGE_SELECT_TYPE.RAID)
			{
				StageDataBase StageData = StageDataBaseManager.getInstance().GetStage(this.stageIdList[l]);

				
				int Kind = 0;

				int CompleteNum = 0;

				//Main
				foreach(var d in StageData.dropData.TreasureDataList)
				{
					if (TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL == d.itemKind)
					{
						var itemData = SaveLoad.MySystemData.GetSpecialItemToId(d.itemId);
						// A special item counts as collected once the player holds it at item
						// level 1 or higher.
						if (itemData != null && itemData.itemLevel >= 1)
						{
							CompleteNum ++;						
						}
						Kind++;
					}
					

				}

				// If a stage drops no special items, Kind is 0 and the percentage is 0.
				int par = Kind == 0 ? 0 : (int)((CompleteNum * 100f / Kind));

				string cd= string.Empty;

				// Bands: 0, 1 to 30, 31 to 70, 71 to 99 and 100, each with its own colour tag.
				if (par == 0)
				{
					cd = "[ffffff]";
				}

				else if (par <= 30)
				{
					cd = "[44ff44]";
				}

				else if (par <= 70)
				{
					cd = "[8888ff]";
				}

				else if (par <= 99)
				{
					cd = "[ff44ff]";
				}

				else if (par >= 100)
				{
					cd = "[ff0000]";
				}

				temp.labels[Label_UnderVal].text = cd + "道具COMP" + par + "%";
			}
		}
	}
	

	//関数の移動
	void ResetStage()
	{
		// The level is reset before the redraw, so the row shows the new level and the reset
		// button state.
		_stageDataSaveLoad.ResetStage (nowSelectStageId,true);
		
		DialogBase d = DialogManager.GetInstance ().createDialog (this.gameObject, "关卡Lv重置",
		                                                          "关卡Lv已经重置了",
		                                                          DialogBase.DIALOG_TYPE.OK,
		                                                          DialogBase.SCREEN_SIZE.S);
		
		UpdateStageWindow ();

		d.setSendMsg ("DialogEnd", string.Empty);

		// Saves all data after the change, so the reset is kept even if the game stops here.
		SaveLoad.SaveAll ();
	}
	

	void goStage()
	{
		// The callback runs before the stage id is set and the fade starts.
		if (OnStageSelect != null)
		{
			OnStageSelect();
		}

        // The battle manager reads the chosen stage from here; it is the id stored by the row
        // click.
        GameManager.getInstance().GetBattleManager().NowStageId = nowSelectStageId;

		FadeMove.main.StartFade ();
		
		UIManager.getInstance ().UI_Clear (UIEnum.UI_TYPE.UI_HOME);
		
		UI_HOME.main.ChangeBattleMode (true);

		// After the fade, GameManager receives the GoToStageSetting message.
		FadeMove.main.setReturnMsgObj (GameManager.getInstance ().gameObject, "GoToStageSetting");
	}

	void OpenShop()
	{
		Close ();
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL);
	}


	//場所移動的な
	void DialogEnd()
	{
		// Puts the panel back at the origin after the off-screen move made when the dialog opened.
		this.transform.localPosition = new Vector3 (0, 0, 0);
	}
	
	
	void updateRandomOk()
	{

		// When a shuffle is allowed the label shows the shuffle text; otherwise it shows a
		// countdown.
		if (SaveLoad.IsOK_ResetSpecialShuffle())
		{
			RandomTimerLabel.text = "洗牌";
			ShuffleOk = true;
		}
		else 
		{
	
			//シャッフル時間
			var restTime = SaveLoad.getRestTimeSpan(SpecialTimerManager.RESET_TYPE.SPECIAL_QUEST_RESHUFFLE);
			// Example: restTime of 12 min 20 s gives 30-12-1 = 17 and 59-20 = 39, shown as "17:39"
			// after padding to two digits.
			int Rest_min = 30 - restTime.Minutes - 1;

			int Rest_second = 59 - restTime.Seconds;
			
			string MinString = Rest_min.ToString().PadLeft(2,'0');

			string SecondString = Rest_second.ToString().PadLeft(2,'0');

			RandomTimerLabel.text = "还有"+MinString + ":" + SecondString;

			ShuffleOk = false;
		}
	}

	void ShuffleRandomStage(bool first)
	{
		// The saved random list changes first, and SetUpList then rebuilds the rows for the
		// current type.
		_stageDataSaveLoad.ShuffleRandomStage(first);

		SetUpList (_selectStageType);
	}
}
