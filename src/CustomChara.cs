/*
 * Runs the character customization screen. OnStart creates three helpers: SelectCharaIcon builds
 * one icon per party slot, CustomSkill builds the skill rows and handles their level-up and detail
 * buttons, and SettingCharaStatus fills the status panel and owns its own level-up button for
 * skill 0. The selected party slot index is turned into a character id through
 * SaveLoad.Get_Party_List and pushed into CustomSkill and SettingCharaStatus before their update
 * methods run. OnStart must run before OpenMove, and FirstSkillWindowCreate must run before
 * SpriteSkillUpdate, which indexes the rows it builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomChara : UIBase
{
	/// <summary>
	/// Set in OnStart to the instance that started most recently, after base.OnStart has run.
	/// </summary>
	public static CustomChara main;

	private enum CHARA_SELECT_SCENE
	{
		FIRST,
		OPEN_MOVE,
		NORMAL,
		CLOSE_MOVE,
	}

	private List<ViewLabels>			charaIconList;//キャラアイコンのリスト
	private List<ViewLabels>			skillButtonList;//スキルのリスト

	private CustomSkill					customSkillClass;
	[SerializeField]
	private UIScrollView				skillListWindow;
	[SerializeField]
	private ViewLabels					skillButtonOriginal;

	/// <summary>
	/// Public so that the level-up handler in CustomSkill can redraw the status panel through
	/// customChara.charaStatusClass.
	/// </summary>
	public SettingCharaStatus			charaStatusClass;
	[SerializeField]
	private ViewLabels					charaStatusBase;

	[SerializeField]
	private	UIButton					CloseButton;

	[SerializeField]
	private UIScrollView				charaIconScroll;
	[SerializeField]
	private ViewLabels					CharaIconOriginal;

	[SerializeField]
	private ViewLabels					SkillDetailObject;

	/// <summary>
	/// Exposed so that the level-up button in SettingCharaStatus can refresh the icons after it
	/// saves.
	/// </summary>
	public SelectCharaIcon CharaIconClass{ get; private set;}

	public override void OnStart(UIManager manager)
	{
		skillListWindow.ResetPosition();
		// The detail object is only a template. Each detail click makes a clone and activates that
		// clone, so the original stays hidden.
		SkillDetailObject.gameObject.SetActive(false);

		// The helpers are built in dependency order: CustomSkill first, because both others take
		// it, then SettingCharaStatus, because SelectCharaIcon takes it.
		customSkillClass = new CustomSkill(this, skillListWindow, skillButtonOriginal, SkillDetailObject);
		charaStatusClass = new SettingCharaStatus(this, customSkillClass, charaStatusBase);
		CharaIconClass = new SelectCharaIcon(this, customSkillClass, charaStatusClass, charaIconScroll, CharaIconOriginal);

        base.OnStart(manager);//親クラスのOnStart呼んで
		type = UIEnum.UI_TYPE.UI_CHARA;//こいつであると定義して

		main = this;

		// The icons are built here, before any OpenMove call fills them through UpdateCharaIcon.
		CharaIconClass.CharaIconInit();

		// Clearing before Add keeps a repeated OnStart from stacking a second handler on the close
		// button.
		CloseButton.onClick.Clear();
		CloseButton.onClick.Add(new EventDelegate(() =>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
				UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
				Close();
			}
		));

	}

	/// <summary>
	/// The selected party slot index and the character id stored in that slot. -1 means no slot has
	/// been chosen yet. The index is kept between openings, so the screen reopens on the last slot.
	/// </summary>
	private	int		nowSelectCharaId = -1;
	private	int		nowSelectCharaIdx = -1;
	/// <summary>
	/// Refreshes icon names and sprites and resolves the character for the remembered slot. It
	/// pushes that id into both helpers, builds the skill rows on the first open only, and redraws
	/// the rows and the status panel before calling base.OpenMove.
	/// </summary>
	public override void OpenMove()
	{
		// とりあえず選んでた仲間見せる
		CharaIconClass.UpdateCharaIcon(true);

		// 初回は自キャラ
		if ( nowSelectCharaIdx == -1 )
		{
			nowSelectCharaId = SaveLoad.Get_Party_List(0);
			nowSelectCharaIdx = 0;
		}
		else
		{
			// The id is read again from the slot on every open, so a party change made since the
			// last visit is picked up even though the index is kept.
			nowSelectCharaId = SaveLoad.Get_Party_List(nowSelectCharaIdx);
		}
		charaStatusClass.SelectCharaIdOfStatus(nowSelectCharaId);
		customSkillClass.SelectCharaIdOfSkill(nowSelectCharaId);

		// This must come before SpriteSkillUpdate, which indexes skillButtonList.
		customSkillClass.FirstSkillWindowCreate();
		customSkillClass.SpriteSkillUpdate();	//スキル各種更新
		charaStatusClass.CharaStatusUpdate();

        base.OpenMove();
	}

	/// <summary>
	/// Called from an icon click with the slot index. It updates the ids in both helpers but draws
	/// nothing, so the caller must run SpriteSkillUpdate and CharaStatusUpdate afterwards.
	/// </summary>
	public void SetNowSelectChara(int index)
	{
		nowSelectCharaIdx = index;

		nowSelectCharaId = SaveLoad.Get_Party_List(index);
		charaStatusClass.SelectCharaIdOfStatus(nowSelectCharaId);
		customSkillClass.SelectCharaIdOfSkill(nowSelectCharaId);
	}
}

//スキルを管理
public class CustomSkill
{

	private CustomChara		customChara;
	/// <summary>
	/// Index of the last clicked skill row. Each button handler sets it from its button name before
	/// using it.
	/// </summary>
	private int				nowSelectSkill;
	private List<ViewLabels>			skillButtonList;

	private UIScrollView 				skillListWindow;
	private ViewLabels					skillButtonOriginal;

	private ViewLabels					_skillDetailObject;

	/// <summary>
	/// Guards FirstSkillWindowCreate so that the rows are created only once per CustomSkill.
	/// </summary>
	private bool						firstSkillFlag = false;
	/// <summary>
	/// Indices into the buttons array of each row.
	/// </summary>
	private const int					LEVEL_UP_BUTTON	=	0;
	private const int					DETAIL_BUTTON	=	1;

	private const int					SKILL_DETAIL_MSG			=	0;
	private const int					SKILL_DETAIL_ATTACK			=	1;
	private const int					SKILL_DETAIL_AREA			=	2;
	private const int					SKILL_DETAIL_AWAKEINGNAME	=	3;
	private const int					SKILL_DETAIL_AWAKENINGDMSG	=	4;

	public CustomSkill(CustomChara chara, UIScrollView skillList, ViewLabels skillButton, ViewLabels skillDetailObject)
	{
		customChara = chara;
		skillListWindow = skillList;
		skillButtonOriginal= skillButton;
		_skillDetailObject = skillDetailObject;
	}
	/// <summary>
	/// Stays -1 until SelectCharaIdOfSkill is called.
	/// </summary>
	private	int nowSelectCharaId = -1;
	SkillFixingBase		_skillDataBase;
	public void SelectCharaIdOfSkill(int id)
	{
		nowSelectCharaId = id;

		// The fixed skill data is looked up by the character kind whose numeric value equals the
		// id. It must be set before SpriteSkillUpdate or any detail click runs.
		_skillDataBase = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
	}
	/// <summary>
	///　初回のスキルウィンドウ作成
	/// </summary>
	public void FirstSkillWindowCreate()
	{

		// 一回やってるのはだめよー
		if ( firstSkillFlag )	return;

		//スキル格納
		skillButtonList = new List<ViewLabels>();
		//スキルのプレハブを生成して、それをスクロールバーの子に入れて、バーを工事して作成する
		for (int i = 0; i < GameConst.MAX_SKILLNUM; i++)
		{
			// Each row is a clone of the template. The template is hidden only after the loop has
			// finished.
			ViewLabels nowSkill = GameObject.Instantiate(skillButtonOriginal);


			{
				UIButton newButton = nowSkill.buttons[LEVEL_UP_BUTTON];
				// The row index is stored in the button name and parsed back in the handler. The
				// lambda cannot use i itself, because a for-loop variable is one variable shared
				// by every iteration, so every closure would read its final value.
				newButton.name = string.Empty + i;

				newButton.onClick.Clear();
				newButton.onClick.Add(new EventDelegate(() =>
					{
						nowSelectSkill = int.Parse(newButton.name);
						// レベル、Gが足りてるかどうかチェックして足りてなければ鳴らさない
						int NeedG = SaveLoad.getSkillLevelUpMoney( nowSelectCharaId, nowSelectSkill );
						int plyLevel = SaveLoad.get_skill_Level(nowSelectCharaId,nowSelectSkill);
						int maxLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId,nowSelectSkill);
						// Buzzes and changes nothing when the skill is unlearned (level 0 or
						// below), the gold is short or the level is at max. Example: level 3 of
						// max 3 fails; level 2 of max 3 with gold 100 and cost 80 passes.
						if ( plyLevel <= 0 || SaveLoad.MaterialData.getGold() < NeedG || plyLevel >= maxLevel )
						{
							SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1.0f, 0.8f);
							return ;
						}

						SoundManager.main.Play(SoundManager.SOUND_TYPE.coin05, false, 1.0f, 0.8f);
						// The level goes up first, then the cost read before the change is paid,
						// then all data is saved, then the rows and the status panel are redrawn.
						SaveLoad.add_skill_Levels(nowSelectCharaId,nowSelectSkill);//スキルのレベルアップ
						SaveLoad.MaterialData.delGold( NeedG );

						SaveLoad.SaveAll();
						SpriteSkillUpdate();
						customChara.charaStatusClass.CharaStatusUpdate();
					})
				);
			}
			{
				UIButton newButton = nowSkill.buttons[DETAIL_BUTTON];
				newButton.name = string.Empty + i;

				newButton.onClick.Clear();
				newButton.onClick.Add(new EventDelegate(() =>
				{
					nowSelectSkill = int.Parse(newButton.name);
					
					// 説明ウィンドウ作成
					ViewLabels objView = GameObject.Instantiate(_skillDetailObject).GetComponent<ViewLabels>();
					objView.gameObject.SetActive(true);
					
					int idx = 0;
					var getSkillData = _skillDataBase.GetSkillData(nowSelectSkill);
					objView.labels[idx].text = getSkillData.skill_details;
					SkillStatusFixingManager.CHARA_KIND charaKind = (SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId;
					int plusPower = SaveLoad.GetSkillUIDamage(nowSelectSkill,charaKind);
					int LvPow = SaveLoad.GetSkillLevelPower(getSkillData.skillPower,charaKind);					// 加算されているスキルレベルの威力
					int awakPower = SaveLoad.GetAwakeningPower( LvPow, charaKind,nowSelectSkill );				// 覚醒スキルの威力
					int skillForChara = (int)(getSkillData.skillPower * SaveLoad.GetPlayerAttakPar(charaKind));					// 特技補正威力
					// The remainder of the UI damage after the four listed parts, so the shown
					// terms always add up to plusPower. Example: plusPower 150, base 100, LvPow
					// 20, awakPower 10 and skillForChara 5 give 15.
					int bufStatus = plusPower - getSkillData.skillPower - LvPow - awakPower-skillForChara;		// 増減総数
					
					objView.labels[++idx].text = (getSkillData.skillPower+"\n+"+LvPow+"\n+"+awakPower+"\n+"+skillForChara+"\n+"+bufStatus+"\n\n"+plusPower);
					objView.labels[++idx].text = "[0000ff]同时攻击数:[-][000000]" + getSkillData.skill_Area+"个";
						
					// 覚醒スキルの説明を入れる
					var awakLevel = SaveLoad.GetSkillAwakening(nowSelectCharaId,nowSelectSkill);
					// Below awakening level 1, the awakening name and detail are masked with
					// question marks.
					if ( awakLevel < 1 )
					{
						objView.labels[++idx].text = "[ffff33]觉醒技能　[ffffff]?????";
						objView.labels[++idx].text = "?????????";
					}
					else
					{
						// スキルレベルが１以上なら表示
						string	color = "000000";
						// A level at or above the maximum is clamped for display and drawn with
						// the ff0000 color code.
						if ( awakLevel >= GameConst.MAX_AWAKENING_LEVEL )
						{
							awakLevel = GameConst.MAX_AWAKENING_LEVEL;
							color = "ff0000";
						}
						SkillFixingBase.Awakening_Skill Awakening_Skill = getSkillData.skill_Awakening;
						SkillFixingBase.AWAKENING_SKILL_KIND	AWAKENING_SKILL_KIND = Awakening_Skill.kind;							// 覚醒スキル種類
						
						objView.labels[++idx].text = "[ffff33]觉醒技能　[" + color + "]"+SkillFixingBase.AWAKENING_SKILL_NAME[(int)AWAKENING_SKILL_KIND] + " Lv "+awakLevel+" / "+GameConst.MAX_AWAKENING_LEVEL;
						objView.labels[++idx].text = SkillFixingBase.AWAKENING_SKILL_DETAIL[(int)AWAKENING_SKILL_KIND] ;					
					}


					// The dialog is created at size S and switched to M after the clone is
					// attached.
					DialogBase dialog = DialogManager.GetInstance().createDialog(null, _skillDataBase.getSkillName(nowSelectSkill), string.Empty, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
					dialog.setObjct(objView.gameObject);
					dialog.SetScreenSize(DialogBase.SCREEN_SIZE.M);					
				})
				);
			}

			//スクロールバーの親にアイテムを割り当て
			nowSkill.transform.parent = skillListWindow.transform;
			//スクロールバーに乗っけたアイテムの位置を計算
			nowSkill.transform.localPosition = new Vector3(-325, i * -155, 1);
			// Rows are placed 155 units apart going down, so row 2 sits at y -310. The scale is
			// reset to 1 after reparenting.
			nowSkill.transform.localScale = new Vector3(1, 1, 1);
			nowSkill.name = string.Empty + i;
			skillButtonList.Add(nowSkill);
		}
		// The template is hidden only after every clone exists, so all clones are made from an
		// active object.
		skillButtonOriginal.gameObject.SetActive(false);
		firstSkillFlag = true;
	}
	/// <summary>
	/// スキルのレベルが上がった際に更新する
	/// </summary>
	public void SpriteSkillUpdate()
	{
		// スキルデータ取得
		

		for (int i = 0; i < GameConst.MAX_SKILLNUM; i++)
		{
			// Redraws every row for the current character from save data after a level-up or a
			// change of character. A row with skill level below 1 counts as unlearned and shows
			// question marks.
			var getSkillData = _skillDataBase.GetSkillData(i);
			int skillLevel = SaveLoad.get_skill_Level(nowSelectCharaId,i);
			int charaSkillMaxLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId,i);
			int awakLevel = SaveLoad.GetSkillAwakening(nowSelectCharaId,i);
			int parcent = SaveLoad.GetSkillAwakeningPar(nowSelectCharaId,i); // セーブデータより%出す
			int levelCost = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId,i);
			
			if ( skillLevel >= 1 )
				skillButtonList[i].sprites[0].color = new Color(1.0f,1.0f,1.0f);
			else
				skillButtonList[i].sprites[0].color = new Color(0.5f,0.5f,0.5f);



			//スキルの名前
			if ( skillLevel >= 1 )
			{
				skillButtonList[i].labels[0].text = string.Empty;
				// Row 5 gets an extra prefix before its name. Rows 0 and 5 also hide the delay
				// object further down.
				if ( i == 5 )
				{
					skillButtonList[i].labels[0].text += "[奥义]";
				}
				// The number after + is the awakening level, not the skill level.
				skillButtonList[i].labels[0].text += _skillDataBase.getSkillName(i)+"+"+awakLevel;
				
			}
			else
			{
				skillButtonList[i].labels[0].text = "????";
			}

			// スキルのUI上昇値
			if ( skillLevel >= 1 )
			{
				int plusPower = SaveLoad.GetSkillUIDamage(i,(SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
				skillButtonList[i].labels[1].text = string.Empty+plusPower;
			}
			else
			{
				skillButtonList[i].labels[1].text = "????";
			}

			//スキルレベルの更新
			if ( skillLevel >= 1 )
			{
				skillButtonList[i].labels [3].text = skillLevel + "/" + charaSkillMaxLevel;
			}
			else
			{
				skillButtonList[i].labels[3].text = "????";
			}
			
			//スキルボタンのかね
			if ( skillLevel >= 1 )
			{
				skillButtonList[i].labels [4].text = levelCost + "G\nLv提升";
			}
			else
			{
				skillButtonList[i].labels[4].text = string.Empty;
			}
			

			// レベルが足りない
			if ( skillLevel <= 0 )
			{
				// The first matching case sets the tint: unlearned grey, max level pink, gold
				// short light grey, otherwise white. A skill at max level is shown as max even
				// when the gold is also short.
				skillButtonList[i].sprites[1].color = new Color(0.5f,0.5f,0.5f);
				skillButtonList[i].labels[4].color = new Color(1.0f,0.1f,0.1f);
			}
			// 最大レベルに到達している
			else if ( skillLevel >= charaSkillMaxLevel )
			{
				skillButtonList[i].sprites[1].color = new Color(1.0f,0.5f,0.5f);
				skillButtonList[i].labels[4].color = new Color(0.0f,0.0f,0.0f);
			}
			// Gが足りない
			else if ( SaveLoad.MaterialData.getGold() < levelCost )
			{
				skillButtonList[i].sprites[1].color = new Color(0.75f,0.75f,0.75f);
				skillButtonList[i].labels[4].color = new Color(1.0f,0.1f,0.1f);
			}
			else
			{
				skillButtonList[i].sprites[1].color = new Color(1.0f,1.0f,1.0f);
				skillButtonList[i].labels[4].color = new Color(0.0f,0.0f,0.0f);
			}

			
			// スキルの説明表示
			if ( skillLevel >= 1 )
				skillButtonList[i].buttons[DETAIL_BUTTON].gameObject.SetActive(true	);
			else
				skillButtonList[i].buttons[DETAIL_BUTTON].gameObject.SetActive(false);

			//スキルの習得率の更新
			skillButtonList[i].sprites[2].transform.localScale = new Vector3(parcent/100f , 1, 1);
			// The gauge width is parcent/100, so 40 gives an x scale of 0.4.
			skillButtonList[i].labels[6].text = parcent+"%";

			// 奥義以外とへ
			if ( i == 0 || i == 5 )
			{
				// Rows 0 and 5 hide objs[0], the delay display. Every other row shows its delay
				// from getSkillFixingDelay.
				skillButtonList[i].objs[0].gameObject.SetActive(false);
			}
			else
			{
				// 技ディレイ
				skillButtonList[i].labels[7].text = _skillDataBase.getSkillFixingDelay(i).ToString();

				skillButtonList[i].objs[0].gameObject.SetActive(true);
				
			}
			
			// 覚醒習得情報更新
			{

				if ( awakLevel < 1 )
				{
					skillButtonList[i].labels[8].text = "[444444]?????";
				}
				else
				{
					// スキルレベルが１以上なら表示
					var Awakening_Skill = getSkillData.skill_Awakening;						// 覚醒スキル
					SkillFixingBase.AWAKENING_SKILL_KIND	AWAKENING_SKILL_KIND = Awakening_Skill.kind;							// 覚醒スキル種類
					
					skillButtonList[i].labels[8].text = ("[ffff00]"+SkillFixingBase.AWAKENING_SKILL_NAME[(int)AWAKENING_SKILL_KIND]);
				}
				
			}
			

		}
	}



}

//キャラクターを選ぶアイコン
public class SelectCharaIcon
{
	private CustomChara customChara;
	private CustomSkill customSkill;
	private SettingCharaStatus settingCharaStatus;
	private List<ViewLabels>	charaIconList;//キャラアイコンのリスト

	private UIScrollView				charaIconScroll;
	private ViewLabels					CharaIconOriginal;


	public SelectCharaIcon(CustomChara charaSelect, CustomSkill cusSkill, SettingCharaStatus charaStatus, UIScrollView scroll, ViewLabels iconOriginal)
	{
		customChara = charaSelect;
		customSkill = cusSkill;
		settingCharaStatus = charaStatus;
		//スクロールバーをセット
		charaIconScroll = scroll;
		//キャラアイコンのプレハブをセット
		CharaIconOriginal = iconOriginal;
	}

	/// <summary>
	/// キャラのアイコンを持たせてボタンイベント等の初期設定など
	/// </summary>
	public void CharaIconInit()
	{
		
		// Builds one icon per party slot, each a clone of the template, placed 200 units apart
		// horizontally. The slot index goes in the button name for the same closure reason as the
		// skill rows.
		charaIconList = new List<ViewLabels>();
		for (int i = 0; i < GameConst.PARTY_PLAYER_MAX; i++)
		{

			ViewLabels nowIcon = Object.Instantiate(CharaIconOriginal);
			
			UIButton newButton = nowIcon.buttons[0];
			newButton.name = string.Empty + i;
			newButton.onClick.Clear();
			newButton.onClick.Add(new EventDelegate(() =>
				{
					//キャラを置く
					OffAllCharaIcon();
					int deckMember = int.Parse(newButton.name);
					// sprites[0] is the selection highlight. All highlights are turned off, then
					// only the clicked slot's highlight is turned on.
					charaIconList[deckMember].sprites[0].gameObject.SetActive(true);
					
					// The selection comes first and the redraw after, because SetNowSelectChara
					// only updates the ids.
					customChara.SetNowSelectChara(deckMember);
					//スキルの更新
					customSkill.SpriteSkillUpdate();
					settingCharaStatus.CharaStatusUpdate();

					SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
				})
			);
			
			//スクロールの親にアイテムを割り当て
			nowIcon.transform.parent = charaIconScroll.transform;
			//スクロールバーに乗っけたアイテムの位置を計算
			nowIcon.transform.localPosition = new Vector3(i * 200, 50, 1);
			nowIcon.transform.localScale = new Vector3(1, 1, 1);
			
			nowIcon.sprites[0].gameObject.SetActive(false);
			charaIconList.Add(nowIcon);
		}
		charaIconScroll.ResetPosition();
		
		CharaIconOriginal.gameObject.SetActive(false);
		
		//砂場に行った時に１番上にくるように調整
		OffAllCharaIcon();
		// Slot 0 starts highlighted, matching the default index 0 that OpenMove uses on the first
		// open.
		charaIconList[0].sprites[0].gameObject.SetActive(true);
	}

	/// <summary>
	/// Walks the slots in order and stops at the first NONE entry, so the icons after an empty slot
	/// keep their old contents. The name and icon sprite are set only when isOpenStart is true. The
	/// indicator objs[0] is refreshed on every call from IsOkSkillLevelUp.
	/// </summary>
	public void UpdateCharaIcon(bool isOpenStart)
	{
		for (int i = 0; i < charaIconList.Count; i++)
		{
			int charaKind = SaveLoad.Get_Party_List(i);
			if ( charaKind == (int)SkillStatusFixingManager.CHARA_KIND.NONE )	break;
			if ( isOpenStart )
			{
				SkillFixingBase dbBase = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaKind);
				string name = dbBase.player_name;
	
				charaIconList[i].labels[0].text = name;
				charaIconList[i].sprites[1].spriteName = dbBase.charaIcon;
			}
			charaIconList[i].objs[0].SetActive(SaveLoad.IsOkSkillLevelUp(charaKind));

		}
	}



	private void OffAllCharaIcon()
	{
		for (int i = 0; i < charaIconList.Count; i++)
		{
			charaIconList[i].sprites[0].gameObject.SetActive(false);
		}
	}
}

/// <summary>
/// Draws the status panel for one character and owns the panel's level-up button, which always
/// raises skill 0.
/// </summary>
public class SettingCharaStatus
{
	private CustomChara customChara;
	private CustomSkill customSkill;
	private int nowSelectCharaId;
	private ViewLabels charaStatusBase;

	/// <summary>
	/// Indices into charaStatusBase.labels. Label 0 (name) and label 3 (level) are set by literal
	/// index instead.
	/// </summary>
	private const int Label_PowerVal = 1;
	private const int Label_ExpVal = 2;
	private const int Label_ExpValPar = 4;
	private const int Label_ExpNextVal = 5;
	private const int Label_LifeVal = 6;
	private const int Label_SkillLevel = 7;
	private const int Label_SkillLevelCost = 8;

	private const int Sprite_ExpParGage = 1;
	private const int Sprite_OffButton = 2;

	private UIButton		_skillLevelUpButton;
	public SettingCharaStatus(CustomChara chara, CustomSkill cusSkill, ViewLabels statusBase)
	{
		customChara = chara;
		customSkill = cusSkill;
		charaStatusBase = statusBase;


		_skillLevelUpButton = charaStatusBase.buttons[0];
		_skillLevelUpButton.onClick.Clear();
		_skillLevelUpButton.onClick.Add(new EventDelegate(() =>
			{
				// Tutorial step 1 moves to step 2 and shows a one-time dialog. The level-up below
				// runs either way.
				if ( SaveLoad.GetTutorialHelp() == 1 )
				{
					SaveLoad.SetTutorialFirstHelp( 2 );
					DialogManager.GetInstance().createDialog(
						null,"终于该做任务了",
						"火力提升！总算像是有点样子了！\n" +
						"这样应该不至于轻易就被灭掉了\n"+
						"[ff0000]其他角色的技能Lv也要尽量提升![-]\n"+
						"[ff0000]有条件的话多多习得技能![-]\n"+
						"好嘞，快去做[ff0000]" + StageDataBase.StageLankText[0] + "任务[-]吧！"
						,DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
				}

				// The gating is done in CharaStatusUpdate, which disables this button when
				// IsOkSkillLevelUp is false. The handler itself pays for and levels skill 0
				// directly.
				int NeedG = SaveLoad.getSkillLevelUpMoney( nowSelectCharaId, 0 );

				SoundManager.main.Play(SoundManager.SOUND_TYPE.coin05, false, 1.0f, 0.8f);
				SaveLoad.add_skill_Levels(nowSelectCharaId,0);//ここで上昇させる
				SaveLoad.MaterialData.delGold( NeedG );


				SaveLoad.SaveAll();
				customSkill.SpriteSkillUpdate();
				CharaStatusUpdate();

				customChara.CharaIconClass.UpdateCharaIcon(false);//UIをアップデートすることで変更点（スキルの名前の変更等）を反映させる
			})
		);
	}
	/// <summary>
	/// Only stores the id. CharaStatusUpdate must be called to draw it.
	/// </summary>
	public void SelectCharaIdOfStatus(int id)
	{
		nowSelectCharaId = id;
	}
	public void CharaStatusUpdate()
	{
		//名前の更新
		var skillData = SkillStatusFixingManager.getInstance().getSkillData( (SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId );
		string name = skillData.player_name;
		charaStatusBase.labels[0].text = name;

		//攻撃力
		int power = SaveLoad.GetPlayerLevelPower((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId) + 100 ;//今100で固定
		float attackPar = GameManager.getInstance().specialItemDataBase.GetAddPower(nowSelectCharaId);
		// Attack is the level-derived power plus 100, followed by the item bonus as a percentage
		// with one decimal.
		charaStatusBase.labels[Label_PowerVal].text = "[000000]"+power+ "[-][ff0000]+"+attackPar.ToString("F1")+"%[-]";
		//ＨＰ
		float hp = SaveLoad.GetPlayerHP((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
		float hpPar = GameManager.getInstance().specialItemDataBase.GetAddHp(nowSelectCharaId);
		// The item bonus is subtracted so that base and bonus are shown apart. Example: an hp of
		// 120 with a bonus of 20 shows 100.0 and +20.0.
		hp = hp - hpPar;
		charaStatusBase.labels[Label_LifeVal].text = "[000000]"+hp.ToString("F1")+"[-][ff0000]+"+hpPar.ToString("F1")+"[-]";


		// 次のレベルの更新
		int nowLevel = GameManager.getInstance().charaStatusSaveData.Get_player_Levels(nowSelectCharaId);
		charaStatusBase.labels[3].text = nowLevel.ToString();

		long nowExp = GameManager.getInstance().charaStatusSaveData.Get_player_Exps(nowSelectCharaId);
		long levelStartExp = GameManager.getInstance().charaStatusSaveData.GetBeforePlayerNextExp(nowSelectCharaId);
		long nowLevelExp = nowExp - levelStartExp;
		long maxNeedExp = GameManager.getInstance().charaStatusSaveData.GetPlayerNextExp(nowSelectCharaId) - levelStartExp;
		// Progress within the current level: the exp gained since the level started, over the exp
		// that level needs, truncated to an int. Example: start 1000, now 1300, next 2000 gives
		// 300 of 1000, which is 30%.
		int parcent = (int)((float)(nowExp-levelStartExp) / (float)maxNeedExp * 100.0f);

		charaStatusBase.labels[Label_ExpVal].text = nowLevelExp.ToString();
		charaStatusBase.labels[Label_ExpValPar].text = parcent.ToString() + "%";
		charaStatusBase.labels[Label_ExpNextVal].text = maxNeedExp.ToString();
		charaStatusBase.sprites[Sprite_ExpParGage].transform.localScale = new Vector3( parcent / 100f, 1, 1);


		//スキル
		int skillLevel = SaveLoad.get_skill_Level(nowSelectCharaId,0);
		int levelCost = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId,0);
		int charaSkillMaxLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId,0);
		
		charaStatusBase.labels[Label_SkillLevel].text = skillLevel+"/"+charaSkillMaxLevel;
		
		string color = "[ffffff]";
		// When level-up is not allowed, the button is disabled, objs[0] is hidden, an overlay is
		// darkened and the cost turns red. Otherwise the overlay alpha is 0.
		if ( !SaveLoad.IsOkSkillLevelUp(nowSelectCharaId) )
		{
			_skillLevelUpButton.enabled = false;
			charaStatusBase.objs[0].gameObject.SetActive(false);
			charaStatusBase.sprites[Sprite_OffButton].color = new Color(0.2f,0.2f,0.2f,0.6f);
			color = "[ff0000]";
		}
		else
		{
			_skillLevelUpButton.enabled = true;
			charaStatusBase.objs[0].gameObject.SetActive(true);
			charaStatusBase.sprites[Sprite_OffButton].color = new Color(1.0f,1.0f,1.0f,0.0f);
		}
		charaStatusBase.labels[Label_SkillLevelCost].text = color+levelCost+"G";

	}
}
