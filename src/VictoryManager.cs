/*
 * Runs the sequence shown after a battle is won. StartVictory is called once at the win: it works
 * out the crystal reward, newly opened stages, the raid lottery, drops and experience, then saves
 * everything. VictoryMove must then be called every frame; it steps through the VictoryScene
 * states, opening result windows and dialogs whose close handlers move the state on, so each WAIT
 * state idles until a callback fires. The sequence ends in EndVictory (go home) or QuestRetry
 * (play again), and with auto play on, VictoryAutoSetting closes each window when a timed gauge
 * runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VictoryManager
{
    private GameManager _gameManager;

    private StageDataSaveLoad _stageDataSaveLoad;

    /// <summary>
    /// Raised near the end of StartVictory with the cleared stage, after rewards and experience are
    /// stored but before the final SaveAll.
    /// </summary>
    public Action<StageDataBase> OnBattleVictory;

    /// <summary>
    /// Seconds spent in the current timed state; each timed state sets it back to 0 when it
    /// advances.
    /// </summary>
    protected float victory_timer;

    protected VictoryScene victory_scene = VictoryScene.FIRST;

    /// <summary>
    /// Makes the BOSS state build its dialog only once; cleared in TREASURE_WAIT, before the chain
    /// reaches BOSS.
    /// </summary>
    private bool bossCheck;

    /// <summary>
    /// Set by the raid lottery in StartVictory when a new raid stage was added; decides whether
    /// BOSS offers the raid.
    /// </summary>
    private bool bossOk;

    private ExpResultData expResultData;

    /// <summary>
    /// Stages opened by this clear's level gain; an empty list makes ADD_STAGE skip its dialog.
    /// </summary>
    private List<StageDataBase> _addStageList;
    /// <summary>
    /// Dialog currently shown by this sequence; DialogClose closes it before another one is
    /// created.
    /// </summary>
    private DialogBase nowDialog;

    /// <summary>
    /// True only after the same-quest Yes/No dialog is built, so auto play in RETRY replays instead
    /// of ending.
    /// </summary>
    private bool isRetry;

    /// <summary>
    /// Set in StartVictory from the tutorial step; either flag makes TUTORIAL show its dialog and
    /// end the victory there.
    /// </summary>
    private bool isTutorialBattleEnd;

    private bool isTutorialBossEnd;

    /// <summary>
    /// States of VictoryMove in play order; each WAIT state does nothing until a close handler
    /// moves on, and the base switch has no case for the DARK_KING states or MOVIE.
    /// </summary>
    protected enum VictoryScene
    {
        FIRST,
        POSE,
        POSE_WAIT,
        TREASURE,
        TREASURE_WAIT,
        ITEM_WAIT,
        EXP,
        EXP_WAIT,
        FIRST_CLEAR_BOUNUS,
        FIRST_CLEAR_BOUNUS_WAIT,
        ADD_STAGE,
        ADD_STAGE_WAIT,
        TUTORIAL,
        TUTORIAL_WAIT,
        BOSS,
        RETRY,
        RETRY_WAIT,
        DARK_KING_VICTORY_WAIT,
        DARK_KING_VICTORY_FADE_WAIT,
        MOVIE
    }

    /// <summary>
    /// Value returned by AddNowStageLevel_ReturnNewRecord. It is the number of crystals granted,
    /// and a value of 1 or more makes FIRST_CLEAR_BOUNUS show its dialog.
    /// </summary>
    private int _newRecordVal;

    /// <summary>
    /// Auto-play gauge opened by VictoryAutoSetting; kept so that the MOVIE step can close it.
    /// </summary>
    private UI_Auto_Result_Gage autoGageUI;

    public VictoryManager(GameManager game)
    {
        _gameManager = game;
        _stageDataSaveLoad = _gameManager.stageDataSaveLoad;
    }

    /// <summary>
    /// Must run once before VictoryMove. It sets the state back to FIRST and books and saves every
    /// reward, so VictoryMove only displays what was decided here.
    /// </summary>
    public void StartVictory()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        MakeSpecialItemParameterWindow.MemoryBeforeItemData();

        isRetry = false;
        Library.timeScaleChange(1f);
        StageDataBaseManager stageDataBaseManager = StageDataBaseManager.getInstance();
        StageDataBase nowSelStage = stageDataBaseManager.getNowSelStage();
        _gameManager.GetBattleManager().GetBattleTimer().StopTimerMove();
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.VICTORY_SCENE);
        UI_Battle.main.CloseBattleDialog();

        // Needed because the field starts true; it is set again only when a NORMAL or RANDOM stage
        // is cleared quickly.
        _fastClearBonus = false;


        // レベルMemory　倒した敵のLV
        int cristalVal = 1;
        // Only NORMAL and RANDOM stages scale crystals by the current stage level and can earn the
        // fast-clear bonus; other ranks keep 1. Example: level 120 gives 4, and a timer reading of
        // at least two-thirds of its maximum (60 of 90) triples that to 12.
        if (nowSelStage.rank == StageDataBase.STAGE_RANK.NORMAL || nowSelStage.rank == StageDataBase.STAGE_RANK.RANDOM)
        {
            if (_stageDataSaveLoad.GetNowStageLevel() >= 300)
                cristalVal = 5;
            else if (_stageDataSaveLoad.GetNowStageLevel() >= 100)
                cristalVal = 4;
            else if (_stageDataSaveLoad.GetNowStageLevel() >= 30)
                cristalVal = 2;

            var bt = _gameManager.GetBattleManager().GetBattleTimer();
            if (bt.GetTimer() >= bt.GetMaxTimer() / 3f * 2f)
            {
                _fastClearBonus = true;
                cristalVal *= 3;
            }
        }

        _stageDataSaveLoad.AddClearStageNum(1);

        // lv is the level this clear reaches. Stages open only when lv meets the stage's
        // remembered level, and the range passed runs from the higher of the current and
        // remembered levels up to lv; e.g. current 40, remembered 42, gain 2 gives lv 42 and a
        // range of 42 to 42.
        int lv = _stageDataSaveLoad.GetNowStageLevel() + cristalVal;
        // Always a non-null list, so ADD_STAGE can read Count even when nothing opens.
        _addStageList = new List<StageDataBase>();
        if (lv >= _stageDataSaveLoad.GetStageLevelMemory(nowSelStage.stageId))
        {
            _addStageList = stageDataBaseManager.CalculationStageLevelToOpenStage(nowSelStage.stageId, Mathf.Max(_stageDataSaveLoad.GetNowStageLevel(), _stageDataSaveLoad.GetStageLevelMemory(nowSelStage.stageId)), lv);
        }

        // The returned value is both the crystals added to the save and the count shown in the
        // first-clear dialog, which builds its before→after text from it.
        _newRecordVal = _stageDataSaveLoad.AddNowStageLevel_ReturnNewRecord(cristalVal);
        //ゲーム側の宝珠を仕様
        SaveLoad.MaterialData.AddCristal(_newRecordVal);
        ItemManager.getInstance().SettingWaitMaterial(_newRecordVal, ItemMove.ITEM_TYPE.CRISTAL);

        if (nowSelStage.rank == StageDataBase.STAGE_RANK.RANDOM)
        {
            _stageDataSaveLoad.AddStagePlayNum();
        }

        victory_timer = 0.0f;
        victory_scene = VictoryScene.FIRST;

        PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.TURN);

        // BOSS and RAID stages keep their music playing into the victory.
        if (nowSelStage.rank != StageDataBase.STAGE_RANK.BOSS && nowSelStage.rank != StageDataBase.STAGE_RANK.RAID)
        {
            SoundBgm.main.FeadOutBGM();
        }


        // 隠しダンジョン出現抽選
        bossOk = false;
        // Raid lottery odds: 15 for NORMAL, 30 for RANDOM, 0 for any other rank; because the test
        // is <=, a roll equal to per still wins. A raid stage is recorded only when
        // GetNewRaidStage returns something other than -1.
        int per = 0;
        switch (nowSelStage.rank)
        {
            case StageDataBase.STAGE_RANK.NORMAL:
                per += 15;
                break;

            case StageDataBase.STAGE_RANK.RANDOM:
                per += 30;
                break;
        }

        if (Library.getRandomInt(0, 100) <= per)
        {
            int id = stageDataBaseManager.GetNewRaidStage();
            if (id != -1)
            {
                bossOk = true;
                SaveLoad.addBossStage(id);
            }
        }

        // Clearing a raid removes it from the saved boss stages; a BOSS clear changes nothing
        // here.
        switch (nowSelStage.rank)
        {
            case StageDataBase.STAGE_RANK.RAID:
                SaveLoad.removeBossStage(nowSelStage.stageId);
                break;
            case StageDataBase.STAGE_RANK.BOSS:
                break;
        }


        ItemDropSetting();
        expResultData = PlayerManager.GetInstance().CreateExpResultData();
        // Drops are rolled before this point. The fast-clear bonus multiplies each experience gain
        // by 1.5 and truncates, e.g. 101 becomes 151, before the gains are saved.
        if (_fastClearBonus)
        {
            for (int i = 0; i < expResultData.addExps.Length; i++)
            {
                expResultData.addExps[i] = (int)(expResultData.addExps[i] * 1.5f);
            }
        }
        PlayerManager.GetInstance().SaveAddExp(expResultData.addExps);

        if (OnBattleVictory != null)
        {
            OnBattleVictory(nowSelStage);
        }
        // The accumulated score is divided before it is banked, and _scoreVal is then cleared so
        // that the next victory starts from zero.
        SaveLoad.MaterialData.AddScore(_scoreVal / GameConst.ENEMY_KILL_SCORE_PAR);
        _scoreVal = 0;

        if (nowSelStage.rank == StageDataBase.STAGE_RANK.BOSS)
        {
            SaveLoad.MySystemData.AddBossKill(1);
        }

        // A single save after all the rewards, unlocks and counters above have been applied.
        SaveLoad.SaveAll();
        // Lets TREASURE_WAIT spawn the gold effect once for this victory.
        _isMoenyEffect = false;
        _gameManager.AdMobManagerBase.RequestBanner();

        isTutorialBattleEnd = false;
        isTutorialBossEnd = false;

        //チュートリアル！～３日間の旅～
        if (SaveLoad.GetTutorialHelp() == E_TUTORIAL_HELP_TYPE.BATTLE_TOUCH ||
            SaveLoad.GetTutorialHelp() == E_TUTORIAL_HELP_TYPE.SPECIAL_READY ||
            SaveLoad.GetTutorialHelp() == E_TUTORIAL_HELP_TYPE.SPECIAL_USE ||
            SaveLoad.GetTutorialHelp() == E_TUTORIAL_HELP_TYPE.STEP_NONE
            )
        {
            SaveLoad.SetTutorialFirstHelp(7);
            isTutorialBattleEnd = true;
        }
        else if (SaveLoad.GetTutorialHelp() == (int)SaveLoad.TUTORIAL_KIND.STEP_BOSS_INIT)
        {
            if (nowSelStage.rank == StageDataBase.STAGE_RANK.BOSS)
            {
                SaveLoad.SetTutorialFirstHelp(10);
                isTutorialBossEnd = true;
            }
        }
    }

    /// <summary>
    /// Clears the previous item results and rolls the stage drop tables once, or three times with
    /// the fast-clear bonus. OkMovie calls it again for the ad reward.
    /// </summary>
    private void ItemDropSetting()
    {
        StageDataBase nowStage = StageDataBaseManager.getInstance().getNowSelStage();
        UIManager.getInstance().ClearItemResultData();

        int dropNum = 1;
        if (_fastClearBonus)
            dropNum = 3;
        else
            dropNum = 1;
        for (int i = 0; i < dropNum; i++)
        {
            TreasureBoxManager.GetInstance().SettingGiveDropTreasure(nowStage.dropData.TreasureDataList, nowStage.dropData.fixednessTreasureDataList);
        }
    }

    /// <summary>
    /// Called every frame and never blocks: it runs one step of the current state. Time.deltaTime
    /// drives the timed states and window callbacks drive the rest.
    /// </summary>
    public virtual void VictoryMove()
    {
        VictoryScene chgNextVictory_scene = victory_scene;
        Library.timeScaleChange(1f);
        switch (chgNextVictory_scene)
        {
            // FIRST, POSE_WAIT and TREASURE each wait 1.2 seconds, so the pose starts about 1.2 s
            // after the win and the treasure boxes appear about 3.6 s after it.
            case VictoryScene.FIRST:
                victory_timer += Time.deltaTime;
                if (victory_timer >= 1.2f)
                {
                    ChangeScene(VictoryScene.POSE);
                    victory_timer = 0;
                }
                break;

            // Lasts a single frame: it starts the fanfare, the bonus banner and the victory
            // animation, then waits.
            case VictoryScene.POSE:
                UI_Battle.main.FastBonusDisp(_fastClearBonus);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.victory, false, 1f, 0.8f);
                ChangeScene(VictoryScene.POSE_WAIT);
                victory_timer = 0;
                PlayerManager.GetInstance().setPlayerAnimes(animeBase.AnimeType.victory);
                break;

            case VictoryScene.POSE_WAIT:
                victory_timer += Time.deltaTime;
                if (victory_timer >= 1.2f)
                {
                    ChangeScene(VictoryScene.TREASURE);
                    victory_timer = 0;
                    PlayerManager.GetInstance().setPlayerAnimes(animeBase.AnimeType.victory_loop);
                }
                break;

            case VictoryScene.TREASURE:
                victory_timer += Time.deltaTime;
                if (victory_timer >= 1.2f)
                {
                    ChangeScene(VictoryScene.TREASURE_WAIT);
                    victory_timer = 0;
                    TreasureBoxManager.GetInstance().createTreasure(_fastClearBonus);
                }
                break;

            // The gold effect appears at 1 s, guarded by _isMoenyEffect so it spawns once, and the
            // item results open at 2 s.
            case VictoryScene.TREASURE_WAIT:
                victory_timer += Time.deltaTime;
                if (victory_timer >= 1f && _isMoenyEffect == false)
                {
                    ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.GOLD);
                    _isMoenyEffect = true;
                }
                if (victory_timer >= 2.0f)
                {
                    //メニュー UI_ItemResultを開くと同時にSceneをチェンジ
                    UIBase _uiObj = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_ITEM_RESULT);
                    // The state is changed before VictoryAutoSetting so that the gauge sees
                    // ITEM_WAIT and closes the item window; closeItemWindow then moves on to EXP.
                    ChangeScene(VictoryScene.ITEM_WAIT);
                    VictoryAutoSetting();
                    victory_timer = 0;
                    bossCheck = false;
                    _uiObj.OnClose += closeItemWindow;


                    UI_Battle.main.FastBonusDisp(false);
                }
                break;

            // Idle until closeItemWindow fires.
            case VictoryScene.ITEM_WAIT:
                break;

            // Here VictoryAutoSetting runs before ChangeScene, so it matches EXP, the case that
            // closes the EXP window.
            case VictoryScene.EXP:
                UI_EXP_RESULT _uiObject = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_EXP_RESULT) as UI_EXP_RESULT;
                _uiObject.OnClose += closeExpWindow;
                _uiObject.SetExpResultData(expResultData);
                VictoryAutoSetting();
                ChangeScene(VictoryScene.EXP_WAIT);
                break;

            case VictoryScene.EXP_WAIT:
                break;

            // With no new record the dialog is skipped and FIRST_CLEAR_BOUNUS_WAIT moves straight
            // to ADD_STAGE on the next frame; otherwise closeClearBounus advances it.
            case VictoryScene.FIRST_CLEAR_BOUNUS:
                if (_newRecordVal >= 1)
                {
                    // The before value is derived from the saved total: a total of 50 with 5 new
                    // crystals shows 45→50.
                    string parameter =
                        "当前任务的通关最大Lv更新了！\n" +
                        "获得了宝珠" +
                        _newRecordVal +
                        "个！" +
                        (SaveLoad.MaterialData.GetCristal() - _newRecordVal) + "→" + SaveLoad.MaterialData.GetCristal() +
                        "\n太好了！";

                    DialogClose();
                    nowDialog = DialogManager.GetInstance().createDialog(null, "完成奖励", parameter, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    nowDialog.OnClose += closeClearBounus;
                    VictoryAutoSetting();

                    ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.CRISTAL);

                }

                ChangeScene(VictoryScene.FIRST_CLEAR_BOUNUS_WAIT);
                break;

            case VictoryScene.FIRST_CLEAR_BOUNUS_WAIT:
                if (_newRecordVal == 0)
                {
                    ChangeScene(VictoryScene.ADD_STAGE);
                }
                break;

            // Lists each newly opened stage with its rank text; as with the bonus, an empty list
            // lets ADD_STAGE_WAIT advance on its own.
            case VictoryScene.ADD_STAGE:
                if (_addStageList.Count >= 1)
                {
                    string parameter = "新增任务！Let's challenge！\n";
                    foreach (StageDataBase stage in _addStageList)
                    {
                        parameter += "[" + StageDataBase.StageLankText[(int)stage.rank] + "]";
                        parameter += stage.stageName + "\n";
                    }

                    DialogClose();
                    nowDialog = DialogManager.GetInstance().createDialog(null, "新增任务", parameter, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    nowDialog.OnClose += CloseAddStage;
                    nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    VictoryAutoSetting();

                }

                ChangeScene(VictoryScene.ADD_STAGE_WAIT);
                break;

            case VictoryScene.ADD_STAGE_WAIT:
                if (_addStageList.Count == 0)
                {
                    ChangeScene(VictoryScene.TUTORIAL);
                }
                break;

            // The returns skip the move to BOSS. The tutorial dialog ends the victory directly, so
            // BOSS and RETRY never run on this path.
            case VictoryScene.TUTORIAL:
                if (isTutorialBattleEnd)
                {
                    var dialogTutoHelp = DialogManager.GetInstance().createDialog(null, "胜利！", "挺有两下子嘛！对你刮目相看了！\n通过任务可以获得报酬\n偶尔也会有[ff0000]「道具」[-]掉落\n现在先回一趟城镇吧", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    dialogTutoHelp.OnClose += () =>
                    {
                        EndVictory();
                    };
                    ChangeScene(VictoryScene.TUTORIAL_WAIT);
                    return;
                }
                else if (isTutorialBossEnd)
                {
                    var dialogTutoHelp = DialogManager.GetInstance().createDialog(null, "击败BOSS！！", "厉害！还以为你肯定会被干掉呢！\n看来你和至今为止的其他勇者不一样啊！\n去打倒魔王，终结这个黑暗的时代吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    dialogTutoHelp.OnClose += () =>
                    {
                        EndVictory();
                    };
                    ChangeScene(VictoryScene.TUTORIAL_WAIT);
                    return;
                }

                ChangeScene(VictoryScene.BOSS);
                break;

            case VictoryScene.TUTORIAL_WAIT:
                break;
            // bossCheck keeps the raid dialog from being rebuilt every frame while BOSS waits for
            // Yes (GotoRaid) or No (NoBossWindow).
            case VictoryScene.BOSS:
                if (bossCheck == false)
                {
                    if (bossOk)
                    {
                        DialogClose();
                        nowDialog = DialogManager.GetInstance().createDialog(null, StageDataBase.StageLankText[(int)StageDataBase.STAGE_RANK.RAID] + "发生！", "之前打倒的BOSS来复仇了！\n要去干掉复仇BOSS吗？\n※打败复仇BOSS\n可获得BOSS限定道具！", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                        nowDialog.OnYes += GotoRaid;
                        nowDialog.OnNo += NoBossWindow;
                        nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        VictoryAutoSetting();
                    }
                    else
                    {
                        ChangeScene(VictoryScene.RETRY);
                    }

                    bossCheck = true;
                }
                break;

            // Builds the final dialog for the cleared rank. The inner breaks only leave the rank
            // switch, so VictoryAutoSetting and the move to RETRY_WAIT still run on every path.
            case VictoryScene.RETRY:
                StageDataBase nowStage = StageDataBaseManager.getInstance().getNowSelStage();
                switch (nowStage.rank)
                {
                    case StageDataBase.STAGE_RANK.NORMAL:
                    case StageDataBase.STAGE_RANK.RANDOM:
                        DialogClose();
                        if (nowStage.rank == StageDataBase.STAGE_RANK.RANDOM)
                        {
                            // A RANDOM stage that can no longer be played gets an OK dialog that
                            // ends the victory, and isRetry stays false.
                            if (_stageDataSaveLoad.IsPlayRandomStage(nowStage.stageId) == false)
                            {
                                nowDialog = DialogManager.GetInstance().createDialog(null, "任务完成", "此培养任务暂时无法进行", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                                nowDialog.OnClose += EndVictory;
                                nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                                break;
                            }
                        }
                        nowDialog = DialogManager.GetInstance().createDialog(null, "任务完成！", "要进行同一个任务吗？", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                        nowDialog.OnYes += QuestRetry;
                        nowDialog.OnNo += EndVictory;
                        nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        isRetry = true;
                        break;

                    case StageDataBase.STAGE_RANK.RAID:
                        DialogClose();
                        // A RAID clear may offer an ad for extra rewards. OnYes is assigned rather
                        // than added, which replaces any other handlers, and OkMovie is removed
                        // before it is added so that repeated Yes presses register it only once.
                        if (SaveLoad.MaterialData.IsMovieShow())
                        {
                            chgNextVictory_scene = VictoryScene.MOVIE;
                            nowDialog = DialogManager.GetInstance().createDialog(null, "获得双倍报酬！", "现在观看视频广告的话\n可进一步获得报酬哦！\n还有可能获得稀有道具！\n所以，你要看吗？", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                            nowDialog.OnYes = () =>
                            {
                                GameManager.getInstance().AdsManagerData.ShowAds();
                                GameManager.getInstance().AdsManagerData.OnAdsOk -= OkMovie;
                                GameManager.getInstance().AdsManagerData.OnAdsOk += OkMovie;
                            };
                            nowDialog.OnNo += EndVictory;
                            nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        }
                        else
                        {
                            nowDialog = DialogManager.GetInstance().createDialog(null, "复仇BOSS击破！", "干得漂亮！太棒了！\nBOSS会掉落稀有道具\n所以多多挑战吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                            nowDialog.OnClose += EndVictory;
                            nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        }
                        break;
                    case StageDataBase.STAGE_RANK.BOSS:
                        DialogClose();
                        nowDialog = DialogManager.GetInstance().createDialog(null, "BOSS任务完成！", "太棒了！集众人的勇气与智慧\n狠揍了一顿BOSS！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                        nowDialog.OnClose += EndVictory;
                        nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        break;
                }
                VictoryAutoSetting();
                ChangeScene(VictoryScene.RETRY_WAIT);
                break;

            case VictoryScene.RETRY_WAIT:
                break;
        }
    }


    /// <summary>
    /// Closes and forgets the current dialog; does nothing when none is open.
    /// </summary>
    void DialogClose()
    {
        if (nowDialog != null)
        {
            nowDialog.close();
            nowDialog = null;
        }
    }


    /// <summary>
    /// Does nothing unless auto play is on. Otherwise it opens a 4-second gauge and, based on the
    /// current state, sets what happens when the gauge runs out: the window of that step is closed,
    /// so its usual close handler moves the sequence on. Callers must set the state they want
    /// matched before calling.
    /// </summary>
    private void VictoryAutoSetting()
    {
        VictoryScene _victory_scene = victory_scene;
        if (SaveLoad.MySystemData.GetGameAuto())
        {
            // In MOVIE no gauge is opened and any gauge already open is closed.
            if (_victory_scene == VictoryScene.MOVIE)
            {
                if (autoGageUI != null)
                    autoGageUI.Close();
                return;
            }
            else
            {
                autoGageUI = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE) as UI_Auto_Result_Gage;
                float maxTime = 4;

                switch (_victory_scene)
                {
                    case VictoryScene.ITEM_WAIT:
                        autoGageUI.OnGageTimeEnd = () =>
                        {
                            UI_ItemResult.main.Close();
                        };
                        break;

                    case VictoryScene.EXP:
                        autoGageUI.OnGageTimeEnd = () =>
                        {
                            UI_EXP_RESULT.main.Close();
                        };
                        break;

                    case VictoryScene.FIRST_CLEAR_BOUNUS:
                        autoGageUI.OnGageTimeEnd = () =>
                        {
                            DialogClose();
                        };

                        break;

                    case VictoryScene.ADD_STAGE:
                        autoGageUI.OnGageTimeEnd = () =>
                        {
                            DialogClose();

                        };

                        break;

                    // Auto play declines the raid: it closes the dialog and moves to RETRY.
                    case VictoryScene.BOSS:
                        autoGageUI.OnGageTimeEnd = () =>
                        {
                            DialogClose();
                            NoBossWindow();
                        };

                        break;

                    // Uses isRetry to choose between replaying and going home, the same choice the
                    // Yes/No dialog offers.
                    case VictoryScene.RETRY:
                        autoGageUI.OnGageTimeEnd = () =>
                        {
                            DialogClose();
                            nowDialog = null;
                            if (isRetry)
                                QuestRetry();
                            else
                                EndVictory();
                        };

                        break;
                }
                autoGageUI.SettingAutoGage(maxTime);
            }
        }
    }
    /// <summary>
    /// Starts true, but StartVictory resets it before any use.
    /// </summary>
    private bool _fastClearBonus = true;

    /// <summary>
    /// Removes itself through UI_ItemResult.main so that a later item window does not advance this
    /// sequence again.
    /// </summary>
    private void closeItemWindow()
    {
        ChangeScene(VictoryScene.EXP);
        UI_ItemResult.main.OnClose -= closeItemWindow;
    }

    private void closeExpWindow()
    {
        ChangeScene(VictoryScene.FIRST_CLEAR_BOUNUS);
        UI_EXP_RESULT.main.OnClose -= closeExpWindow;
    }

    private void closeClearBounus()
    {
        ChangeScene(VictoryScene.ADD_STAGE);
    }

    private void CloseAddStage()
    {
        ChangeScene(VictoryScene.TUTORIAL);
    }

    /// <summary>
    /// Also used as the No handler of the raid dialog and by auto play to skip the raid.
    /// </summary>
    private void NoBossWindow()
    {
        ChangeScene(VictoryScene.RETRY);
    }

    /// <summary>
    /// Sets the stage up again without going home. Tutorial step 7 is turned back to BATTLE_TOUCH,
    /// and targets, enemy count, the touch state and the score display are reset.
    /// </summary>
    public void QuestRetry()
    {
        if (SaveLoad.GetTutorialHelp() == 7)
        {
            SaveLoad.SetTutorialFirstHelp(E_TUTORIAL_HELP_TYPE.BATTLE_TOUCH);
            UI_HOME.main.UpdateHelp();
        }

        _gameManager.StageFirstSetting(false);
        PlayerManager.GetInstance().attackTargetInit();
        EnemyManager.getInstance().EnemyCountInit();
        UI_Battle.main.UpdateTopMsg();
        UI_Battle.main.TouchInit();
        UI_Battle_CharaStatus.main.ScoreInit();
    }

    /// <summary>
    /// Returns home; when the tutorial is at step 7, it advances to the rank-present step, shows
    /// that dialog and saves.
    /// </summary>
    private void EndVictory()
    {
        _gameManager.InitMaterialAndGoHome();

        if (SaveLoad.GetTutorialHelp() == 7)
        {
            SaveLoad.SetTutorialFirstHelp((int)SaveLoad.TUTORIAL_KIND.RANK_PRESENT);
            DialogManager.GetInstance().createDialog(null, "排行榜奖励", "排行榜奖励[ff0000]每天都可获得1次[-]哦！\n不过一定要联着网才行(国内有时可以)！\n快去赶超其他的勇者\n获得更多的宝珠吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            SaveLoad.SaveAll();
        }
    }

    private void ChangeScene(VictoryScene scene)
    {
        victory_scene = scene;
    }


    /// <summary>
    /// Used on defeat, separate from the victory states: it plays the game-over sound, closes any
    /// open dialog and opens the game-over UI.
    /// </summary>
    public void NormalGameOver()
    {
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_gameover, false, 1f, 0.8f);
        DialogClose();
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
    }

    /// <summary>
    /// Opens stage select on the raid list. If it closes without a stage being picked, the sequence
    /// falls back to RETRY; if one is picked, the state stays BOSS with bossCheck set, so nothing
    /// more runs here.
    /// </summary>
    private void GotoRaid()
    {
        UI_STAGESEL _uiOkObj = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_STAGE_SEL) as UI_STAGESEL;
        _uiOkObj.IsCloseOpenTopStageSelect = false;
        bool isNotSkip = false;
        _uiOkObj.OnStageSelect = () =>
        {
            isNotSkip = true;
        };
        _uiOkObj.OnClose = () =>
        {
            if (!isNotSkip)
            {
                ChangeScene(VictoryScene.RETRY);
            }
        };
        UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RAID);
    }


    /// <summary>
    /// Score gathered during battle through AddScore; StartVictory banks it and clears it.
    /// </summary>
    private long _scoreVal;


    public void AddScore(long val)
    {
        _scoreVal += val;
    }

    private bool _isMoenyEffect;

    /// <summary>
    /// Ad reward: clears the item manager's crystal and gold totals, rolls the drops again and
    /// shows them, and ends the victory when that window closes. It also records the view time and
    /// saves.
    /// </summary>
    private void OkMovie()
    {
        ItemManager.getInstance().AllCristal = 0;
        ItemManager.getInstance().AllMoney = 0;
        ItemDropSetting();
        _itemResultUI = (UI_ItemResult)UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_ITEM_RESULT);
        _itemResultUI.OnClose += ItemCloseToEndVictory;
        ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.GOLD);
        ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.CRISTAL);
        SaveLoad.MaterialData.SetMovieShowTime();
        SaveLoad.SaveAll();
    }

    /// <summary>
    /// Kept so that ItemCloseToEndVictory can unsubscribe from the same window.
    /// </summary>
    private UI_ItemResult _itemResultUI;

    private void ItemCloseToEndVictory()
    {
        _itemResultUI.OnClose -= ItemCloseToEndVictory;
        EndVictory();
    }
}
