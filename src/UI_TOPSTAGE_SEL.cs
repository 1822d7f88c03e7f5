/*
 * Shows the quest category menu. OnStart sets up a commentary window with random tips and five
 * help buttons that open explanation dialogs. It also wires a close button, four category buttons
 * that each open the stage-select screen for one quest type, and a button that resets all quest
 * levels for 50 crystals. Each OpenMove, and each successful reset, calls UpdateOpenData. That
 * method sets the notice marks and button states from save data, then limits the buttons by
 * tutorial progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_TOPSTAGE_SEL : UIBase {

    /// <summary>
    /// Set to this instance in OnStart.
    /// </summary>
    public static UI_TOPSTAGE_SEL main;

    [SerializeField]
    private UIButton CloseButton;
    private CommentaryWindow commentaryWindow;

    [SerializeField]
    private UIButton NormalButton;
    [SerializeField]
    private UIButton BossButton;
    [SerializeField]
    private UIButton SpecialButton;
    [SerializeField]
    private UIButton RevengeButton;
    [SerializeField]
    private UIButton AllResetButton;

    //ヘルプボタンリスト
    [SerializeField]
    private List<UIButton> HelpButtons;

    [SerializeField]
    private UILabel AllStageLevelLabel;

    [SerializeField]
    private List<GameObject> ActionMarks;

    /// <summary>
    /// Optional callback, run when the menu is closed without picking a category.
    /// </summary>
    public System.Action OnNotSelectQuest;

    private StageDataSaveLoad _stageDataSaveLoad;

    /// <summary>
    /// -----------------------------------------------------------------------------------
    /// -----------------------------------------------------------------------------------
    /// 初期化
    /// -----------------------------------------------------------------------------------
    /// -----------------------------------------------------------------------------------
    /// </summary>
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        // Cached for the reset and for the level total below.
        _stageDataSaveLoad = GameManager.getInstance().stageDataSaveLoad;

        //キャラ窓口
        commentaryWindow = manager.CreateCommentaryWindow(base.gameObject);
        commentaryWindow.SettingCommentary("任务选择", "啊，你好你好。我是任务向导。按下？按键，我会对任务的详情进行说明！");
        commentaryWindow.SettingCharaAnime("Home_Quest");
        string[] randomText = new string[]
        {
            "完成任务可获得金钱或「道具」！",
            "任务Lv提升后难度变大，这时可进行「重置」。使用10个宝珠可以将所有任务的Lv重置",
            "任务的「重置」１天可免费进行5次。",
            "与以前打倒过的BOSS战斗「"+StageDataBase.StageLankText[2]+"」的难度较高，如果无法取胜，建议立刻进行Lv重置",
            "怪物越是被打倒就会变得越强。这一点和勇者很相似呢",
            "你要问Lv是如何重置的？是通过对怪物施加弱化魔法来进行重置的哟。这是最近开发出来的魔法，但具体是谁开发的就不知道了",
            "因为怪物的存在，城镇外变得很危险，但不可思议的是，怪物并不会攻入城镇里面呢",
            "托怪物的福，各地有志于成为勇者的人以及想以怪物为素材的人都汇集过来了，变得很景气呢"
        };
        // Parallel to randomText: the same random index picks a title and its text, so both arrays
        // must keep the same length and order.
        string[] randomTitle = new string[]
        {
            "任务的报酬",
            "任务Lv重置",
            "任务Lv免费重置",
            "关于复仇任务",
            "通关后难度会上升",
            "关于任务Lv重置",
            "怪物的习性",
            "闲聊"
        };
        //事件の登録
        commentaryWindow.OnTouchEvent += () =>
        {
            // Random.Range with int bounds excludes the upper bound, giving 0 to 7 for the eight
            // tips.
            int r = UnityEngine.Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[r], randomText[r]);
        };
        commentaryWindow.OnTimeEvent += () =>
        {
            int r = UnityEngine.Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[r], randomText[r]);
        };

        //静的なメンバに自身を登録
        main = this;
        //identifierの登録
        type = UIEnum.UI_TYPE.UI_TOP_STAGE_SEL;

        //ヘルプボタン処理
        for (int i = 0; i < HelpButtons.Count; ++i)
        {
            UIButton button = HelpButtons[i];
            // The name stores the button's position in HelpButtons, which picks the message below:
            // 0 normal, 1 boss, 2 training, 3 revenge, 4 full reset.
            button.name = System.String.Empty + i;
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() =>
            {
                // ---- 音-----
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);

                string message = string.Empty;
                string title = string.Empty;
               // Small by default; only the two longest messages switch to medium.
               DialogBase.SCREEN_SIZE screenSize = DialogBase.SCREEN_SIZE.S;
                int id = int.Parse(button.name);
                // Any other index keeps an empty title and message.
                switch (id)
                {
                    case 0:
                        message = "通关此类任务后可解锁\n其他类型的任务。\n特点是容易入手「道具」，\n道具收集后只要持有\n就能起到强化作用。\n\n入手相同的「道具」收益率不高\n所以建议多多通关\n各种不同的任务！";
                        title = "关于通常任务";
                        screenSize = DialogBase.SCREEN_SIZE.M;
                        break;
                    case 1:
                        message = "可与巨型BOSS进行战斗。\n战斗一次之后任务就会消失。\n最终目的是打倒魔王！\n多多锻炼，然后再挑战吧";
                        title = "关于BOSS任务";
                        break;
                    case 2:
                        message = "可获得大量金钱，经验值，技能\n的任务。\n通关3次之后，一定时间内将不能再选择。\n\n每隔30分钟可进行一次任务洗牌\n可挑战其他的随机任务。\n要修行的话这里是最适合不过了！";
                        title = "关于培养任务";
                        screenSize = DialogBase.SCREEN_SIZE.M;
                        break;
                    case 3:
                        message = "可与和打倒过的BOSS再战的任务。\nBOSS有时会掉落超稀有的「道具」！\n\n通关其他任务\n可触发复仇任务的出现。";
                        title = "关于复仇任务";
                        break;
                    case 4:
                        message = "重置所有任务的Lv。\n感觉战斗变得吃力，\n或者使用新人进行冒险的时候\n可以考虑重置任务Lv。\n就像变强之后进行新游戏的感觉！";
                        title = "全任务Lv重置";
                        break;
                }
                // The dialog is created at small size and then resized to the chosen size.
                DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject, title, message, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                dialog.SetScreenSize(screenSize);
            }));

        }

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            // ---- 音-----
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);

            // 解放時のアクションが有ったら
            if(OnNotSelectQuest != null)
            {
                OnNotSelectQuest();
            }
            Close();
        }));
        
        NormalButton.onClick.Clear();
        NormalButton.onClick.Add(new EventDelegate(() =>
        {
            // Each category button opens the stage-select screen with IsCloseOpenTopStageSelect
            // set, fills it with one stage type through UI_STAGESEL.main, and closes this menu.
            // Special maps to RANDOM and Revenge to RAID.
            OpenStageSelectUI();
            UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.NORMAL);
            Close();  
        }));
        BossButton.onClick.Clear();
        BossButton.onClick.Add(new EventDelegate(() =>
        {
            OpenStageSelectUI();
            UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.BOSS);
            Close();
        }));
        SpecialButton.onClick.Clear();
        SpecialButton.onClick.Add(new EventDelegate(() =>
        {
            OpenStageSelectUI();
            UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RANDOM);
            Close();
        }));
        RevengeButton.onClick.Clear();
        RevengeButton.onClick.Add(new EventDelegate(() =>
        {
            OpenStageSelectUI();
            UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RAID);
            Close();
        }));
        AllResetButton.onClick.Clear();
        AllResetButton.onClick.Add(new EventDelegate(() =>
        {
            //ダイアログで確認
            DialogBase dialog = DialogManager.GetInstance().createDialog(
                this.gameObject,
                "全任务Lv重置",
               "要重置所有任务的Lv吗？\n费用是" + 50 + "颗宝珠哟！",
                DialogBase.DIALOG_TYPE.YES_NO,
                DialogBase.SCREEN_SIZE.S);

            // リセットアクションの設定
            dialog.OnYes = () =>
            {
                var materialSaveLoad = SaveLoad.MaterialData;

                // Order: check, deduct, reset, then save. Example: 120 crystals become 70. Below
                // 50, nothing is deducted and the shortage dialog appears instead.
                if (materialSaveLoad.GetCristal() >= 50L)
                {
                    materialSaveLoad.AddCristal(-50L);
                    _stageDataSaveLoad.AllStageLevelReset();
                    SaveLoad.SaveAll();

                    DialogManager.GetInstance().createDialog(this.gameObject,
                        "任务Lv全部重置",
                        "任务Lv已经全部重置了！\n这下就能轻松通关任务了！",
                        DialogBase.DIALOG_TYPE.OK,
                        DialogBase.SCREEN_SIZE.S);

                    // Refreshes the menu so the level total and the reset button match the new
                    // levels.
                    UpdateOpenData();

                }else{
                    // 足りない時には足りない旨のアクションを
                    DialogManager.GetInstance().CreateCrystalOkNoDialog();
                }
            };
        }));
    }

    /// <summary>
    /// ステージ選択UI呼び出し
    /// </summary>
    private void OpenStageSelectUI()
    {
        UI_STAGESEL ui = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_STAGE_SEL) as UI_STAGESEL;
        // UI_Open's result is cast with as, so this assumes the opened screen is a UI_STAGESEL.
        ui.IsCloseOpenTopStageSelect = true;
    }

    //オープンムーブ
    override public void OpenMove()
    {
        base.OpenMove();

        UpdateOpenData();
    }
    /// <summary>
    /// オープンタイミングのデータ更新
    /// </summary>
    private void UpdateOpenData()
    {
        //開けるようにしちゃう
        NormalButton.enabled = true;

        // ---- 任務に新規追加ステージが追加された際のアクション -----
        bool newActionAddAdventureData = GameManager.getInstance().stageDataSaveLoad.IsExistenceNewStage(StageDataBase.STAGE_RANK.NORMAL);
        // ActionMarks 0 to 3 mark, in order: a new normal stage, any boss stage, an allowed
        // special shuffle, and any revenge stage.
        if (newActionAddAdventureData)
        {
            ActionMarks[0].gameObject.SetActive(true);
        }
        else
        {
            ActionMarks[0].gameObject.SetActive(false);
        }

        // ---- BOSSステージが追加されている
        List<int> bossIdList = StageDataBaseManager.getInstance().GetBossStageIdList();
        if(bossIdList.Count >= 1)
        {
            ActionMarks[1].gameObject.SetActive(true);
        }
        else
        {
            ActionMarks[1].gameObject.SetActive(false);
        }

        // ---- 特別任務に変更可能か ------
        if (SaveLoad.IsOK_ResetSpecialShuffle())
        {

            ActionMarks[2].gameObject.SetActive(true);
        }
        else
        {

            ActionMarks[2].gameObject.SetActive(false);
        }

        //ーーー復讐任務に
        if (SaveLoad.getRaidStageList().Count >= 1)
        {
            // Revenge is usable only while at least one raid stage is stored.
            ButtonEnabledChange(RevengeButton, true);
            ActionMarks[3].gameObject.SetActive(true);
        }
        else
        {
            ButtonEnabledChange(RevengeButton, false);
            ActionMarks[3].gameObject.SetActive(false);
        }

        //ーーーオールレベルリセット
        int level = _stageDataSaveLoad.GetAllStageLevelNum();
        // A total of zero clears the label and disables the reset button.
        if (level >= 1)
        {
            // NGUI colour tags render the prefix black and the total red; for a total of 12 the
            // text ends in "[ff0000]12".
            AllStageLevelLabel.text = "[000000]全任务合计Lv[ff0000]"+ level;
            ButtonEnabledChange(AllResetButton, true);
        }
        else
        {
            AllStageLevelLabel.text = string.Empty;

            ButtonEnabledChange(AllResetButton, false);
        }

        //チュートリアルヘルプ
        int tutorialCount = SaveLoad.GetTutorialHelp();
        // This runs last, so it overrides the states above. A count up to 7 leaves only Normal
        // usable, and 8 or 9 leaves only Boss. At 10 or more the earlier states stay.
        if (tutorialCount <= 7)
        {
            ButtonEnabledChange(NormalButton, true);
            ButtonEnabledChange(BossButton, false);
            ButtonEnabledChange(SpecialButton, false);
            ButtonEnabledChange(RevengeButton, false);
            ButtonEnabledChange(AllResetButton, false);
        }
        else if (tutorialCount <= 9)
        {
            ButtonEnabledChange(NormalButton, false);
            ButtonEnabledChange(BossButton, true);
            ButtonEnabledChange(SpecialButton, false);
            ButtonEnabledChange(RevengeButton, false);
            ButtonEnabledChange(AllResetButton, false);
        }
    }

    //ボタンの使用可の変更
    private void ButtonEnabledChange(UIButton button,bool flag)
    {
        if(flag)
        {
            button.enabled =true;
            button.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f);

        }else{
            button.enabled = false;
            button.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

}
