/*
 * Runs the party's side of a battle: it reads taps, turns them into a target enemy, and fans calls
 * out to the filled slots of the inherited Players array. A tap inside the accepted screen band is
 * converted through charaCamera into world space and EnemyManager picks the nearest enemy. Only
 * when an enemy is found is the battle timer started, every player told to attack and the scene
 * set to ATTACK_SCENE. The instance is published through a static field set in startSetting and
 * reached via GetInstance. BattleStart and BattleEnd own the single auto-play coroutine, and
 * playerStatusLoad rebuilds slots from the saved party.
 */
using UnityEngine;


/// <summary>
/// プレーヤ-の挙動を管理する
/// </summary>
public class PlayerManager : PlayerManagerBase
{

    private static System.Action px;
    //値
    //全体の進行を管理する
    public enum NOW_SCENE
    {
        STOP_SCENE,
        ATTACK_SCENE,
    }

    public enum ORDER
    {
        GANGAN,
        NOT_SKILL,
    }

    private static PlayerManager main;

    //カメラ
    [SerializeField]
    private Camera charaCamera;	//カメラのオブジェクト

    [SerializeField]
    private GameObject[] PlayerPoints;

    /// <summary>
    /// Starts as STOP_SCENE, the enum's zero value; setScene is private and only SetAttackTarget
    /// calls it, moving it to ATTACK_SCENE.
    /// </summary>
    private NOW_SCENE scene;	//今の状態

    //ターゲットの敵
    public EnemyMove NowTargetEnemy
    {
        get;
        private set;
    }					//ターゲット　攻撃のときに設定する

    //振動を遅らせるためのタイマー
    private float touchWaitTimer = 0;

    //↓今すぐに使わないかも
    private ORDER order = ORDER.GANGAN;					//行動

    /// <summary>
    /// Handle of the running auto-play loop, kept so BattleStart can stop the previous loop before
    /// starting a new one and BattleEnd can stop it.
    /// </summary>
    private Coroutine autoMoveCoroutine = null;
    private PlayerManagerAuto playerManagerAuto;

    /// <summary>
    /// Runs from the base Awake. base.startSetting allocates Players and loads PlayerOriginals, and
    /// main is set afterwards, so GetInstance returns null until this has run.
    /// </summary>
    public override void startSetting()
    {
        base.startSetting();
        main = this;
        playerManagerAuto = new PlayerManagerAuto(this);
    }

    void Update()
    {
        // While the game is stopped, taps are ignored, the cooldown does not run down and a dead
        // target is not cleared.
        if (GameManager.getInstance().isGameStop())
        {
            return;
        }

        //振動を遅らせる
        if (touchWaitTimer <= 0.0f)
        {
            if (Library.IsTouchDown())
            {
                // The one-second cooldown is armed before the band checks, so a rejected tap still
                // blocks taps for a second. Taps count only strictly between a quarter and four
                // fifths of the screen height, measured from the bottom; with a height of 1000
                // that is 250 < y < 800, both bounds coming from integer division.
                touchWaitTimer = 1.0f;
                //クリックした座標
                Vector3 point = Library.GetTouchPoint();

                //スクリーンの下半分はタップ無効
                if (point.y <= Screen.height / 4)
                {
                    return;
                }
                if (point.y >= (Screen.height / 5) * 4)
                {
                    return;
                }
                //ターゲット取得
                SetAttackTarget(point);

                //チュートリアル進める
                if (SaveLoad.GetTutorialHelp() == E_TUTORIAL_HELP_TYPE.BATTLE_TOUCH)
                {
                    // The tutorial step advances after any accepted tap, whether or not
                    // SetAttackTarget found an enemy.
                    SaveLoad.SetTutorialFirstHelp(E_TUTORIAL_HELP_TYPE.SPECIAL_READY);
                    UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
                }
            }

        }
        else
        {
            // Time.deltaTime is scaled by Time.timeScale, so the cooldown slows or stops with it.
            touchWaitTimer -= Time.deltaTime;	//更新
        }

        //ターゲットが死んでいたらリセット
        if (NowTargetEnemy != null && NowTargetEnemy.getDead() == true)
        {
            // The target is dropped on the first unpaused frame after it dies, so the next tap or
            // the auto loop can pick a new one.
            NowTargetEnemy = null;
        }
    }

    //特殊技ゲージのアップデート
    public void upDateSpecial(int index)
    {
        // Refreshes the slot's special gauge and runs the tutorial pop-up once the gauge is full.
        // It then picks the special to show: the first skill in the character's table that
        // getSpecial marks and whose saved level is at least 1. For example, if skills 4 and 5 are
        // both specials but only 5 has level 1, SpecialSkillIndex becomes 5. If none qualify, flag
        // stays false and the slot is marked as having no special.
        bool flag = false;

        //画像の更新
        UI_Battle_CharaStatus.main.SetPlayerSpecial(index, Players[index].status.Now_Sp);

        //奥義ゲージが満タンになるとこのゲームシステムに気が付くチュートリアル	
        if (SaveLoad.GetTutorialHelp() == E_TUTORIAL_HELP_TYPE.SPECIAL_READY && Players[index].status.Now_Sp >= GameConst.MAX_SP)
        {
            //奥義つかっとらん
            SaveLoad.SetTutorialFirstHelp(E_TUTORIAL_HELP_TYPE.SPECIAL_USE);
            // The step was moved to SPECIAL_USE just above, so later gauge updates no longer match
            // the SPECIAL_READY check and the pop-up is not repeated.
            UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
            DialogBase dialog = DialogManager.GetInstance().createDialog(null, "奥义！", "奥义能量槽满槽了！\n快使用奥义！\n点击下方的[ff0000]奥义按键[-]\n就能发动奥义！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);

            // The time scale is set to 0 while the dialog is open, and its OnClose handler calls
            // Library.UpdateBattleTimeSpeed to set the battle speed again.
            Library.timeScaleChange(0.0f);
            //完了処理
            dialog.OnClose += () =>
            {
                Library.UpdateBattleTimeSpeed();
            };
        }


        //奥義を取得する
        SkillFixingBase especial = Players[index].skillFixingStatus;
        // Scans in table order and stops at the first match, so the lowest qualifying index wins
        // when several specials are learned.
        for (int i = 0; i < especial.getSkillNum(); i++)
        {
            if (especial.getSpecial(i))
            {
                if (SaveLoad.get_skill_Level((int)Players[index].charakind, i) >= 1)
                {
                    Players[index].SpecialSkillIndex = i;
                    UI_Battle_CharaStatus.main.SetPlayerSkill(index, i, (int)Players[index].charakind);
                    flag = true;
                    break;
                }

            }
        }



        if (!flag)
        {
            //奥義覚えてない
            UI_Battle_CharaStatus.main.SettingNotUseSpecialSkill(index);
        }
    }

    /// <summary>
    /// Returns the instance stored by startSetting; it is null before that has run, and a later
    /// PlayerManager's startSetting replaces it.
    /// </summary>
    public static PlayerManager GetInstance()
    {
        return main;
    }

    /// <summary>
    /// 攻撃行動にうつる
    /// </summary>
    public void GoAttack()
    {

        // Empty slots are skipped here and in the other per-player loops below.
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            Players[i].setAttackFlag();	//攻撃開始
        }
    }

    /// <summary>
    /// //タップした場所の座標から素敵なターゲット地を発見します。
    /// ターゲットはエネミーマネージャが握っとるぞよ
    /// </summary>
    void settingTarget(Vector3 point, float distance)
    {
        //近いエネミーを探す
        EnemyManager.getInstance().AttackTargetEnemys(point, -1, distance);

        //一番近い敵を取得
        NowTargetEnemy = EnemyManager.getInstance().getEnemyNear();

    }

    /// <summary>
    /// キャラのスキル予約（スキルアップ
    /// </summary>
    /// <param name="index">どもにキャラを特定させるのよ</param>
    /// <param name="skillIndex">スキルのインデックスよ</param>
    /// <returns>実行できたか</returns>
    public bool StackSkillReservation(int index, int skillIndex)
    {
        // The reservation succeeds only with a full gauge plus SkillSelectOk for the special slot;
        // otherwise nothing changes and false is returned. index must name a filled slot, since
        // Players[index] is used directly.
        CharaBase chara = Players[index];
        //スキルゲージが100%ならば奥義解禁
        if (chara.status.Now_Sp >= GameConst.MAX_SP && chara.status.SkillSelectOk(GameConst.SPECIAL_SKILL))
        {
            // PlaySpecialSkill runs before upDateSpecial, so the UI refresh reads the status as it
            // stands after the special is queued.
            chara.status.PlaySpecialSkill();	//奥義の記号設置！

            //奥義をリセットします
            upDateSpecial(index);

            // Using a special ends the tutorial chain by setting the step to STEP_NONE.
            if (SaveLoad.GetTutorialHelp() == E_TUTORIAL_HELP_TYPE.SPECIAL_USE)
            {
                SaveLoad.SetTutorialFirstHelp(E_TUTORIAL_HELP_TYPE.STEP_NONE);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// プレーヤ-全部一気にアニメーションを切り替える
    /// 攻撃に入ったよ？
    /// </summary>
    public void setPlayerAnimes(animeBase.AnimeType anime)
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            Players[i].getCharaAnime().ChangeAnimeation(anime, false, false, false);
        }
    }

    //プレーヤー達を配列として送る
    public CharaBase[] getPlayers()
    {
        // Returns the live array, not a copy, so callers such as PlayerManagerMap see slot changes
        // made by playerStatusLoad.
        return Players;
    }

    //プレーヤーを一人だけ送る
    public CharaBase GetPlayer(int index)
    {
        // Indices past the end give null, as does an in-range empty slot; callers must not pass a
        // negative index.
        if (index >= Players.Length)
        {
            return null;
        }

        return Players[index];
    }

    //カメラを取得する
    public Camera getCharaCamera()
    {
        return charaCamera;
    }

    /// <summary>
    /// 攻撃のターゲットを設定する
    /// </summary>
    public void SetAttackTarget(Vector3 point, float distance = 200.0f)
    {
        // The screen point is moved into world space through the character camera before the
        // nearest enemy within distance is looked up. The default radius is 200; the auto loop
        // passes 1000.
        Vector3 clickStand = GetInstance().getCharaCamera().ScreenToWorldPoint(point);
        settingTarget(clickStand, distance);

        // With no enemy found, nothing starts: the timer, attack flags and scene are left as they
        // were.
        if (NowTargetEnemy == null)
        {
            return;
        }
        GameManager.getInstance().GetBattleManager().GetBattleTimer().StartTimerMove();
        GetInstance().GoAttack();
        setScene(NOW_SCENE.ATTACK_SCENE);
    }

    /// <summary>
    /// プレイヤー全員待機状態に
    /// </summary>
    public void PlayerAllWait()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            Players[i].goWait();
        }
    }



    /// <summary>
    /// ターゲットの敵を渡します
    /// </summary>
    public EnemyMove getEnemyTarget()
    {
        return NowTargetEnemy;
    }


    public void attackTargetInit()
    {
        NowTargetEnemy = null;
    }

    private void setScene(NOW_SCENE sc)
    {
        scene = sc;
    }

    public NOW_SCENE getScene()
    {
        return scene;

    }

    public ORDER getOrder()
    {
        return order;
    }

    public void setOrder(ORDER ord)
    {
        order = ord;
    }

    public void PlayerDead()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;

            }

            Players[i].setDead();
        }
    }

    /// <summary>
    /// 画面外の初期位置に！
    /// </summary>
    public void PlayerStageInitPoint()
    {
        //キャラの位置だけは安全地帯へ

        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            Players[i].transform.localPosition = new Vector3(-500.0f, 0.0f, 0.0f);
        }
    }


    /// <summary>
    /// キャラの状態を一括で変える
    /// </summary>
    public void SetStatus(CharaStatus.CHARA_ACT_STATUS st)
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            Players[i].SetStatus(st);
        }
    }


    /// <summary>
    ///プレーヤーのステータスなどを読み込む
    /// </summary>
    public void playerStatusLoad()
    {
        // Always three slots. A saved party value of CHARA_KIND.NONE marks an empty slot, which is left as it
        // is.
        for (int i = 0; i < GameConst.PARTY_PLAYER_MAX; i++)
        {
            //キャラクターを使用してないならそのままスルーする
            if (SaveLoad.Get_Party_List(i) == (int)SkillStatusFixingManager.CHARA_KIND.NONE)
            {
                continue;
            }

            //プレーヤーを作るかどうか
            bool playerMakeFlag = false;

            // A slot is rebuilt when it is empty or holds a different kind than the save; a
            // matching object is kept and only re-initialised below.
            if (Players[i] == null)
            {
                playerMakeFlag = true;
            }
            else
            {
                //キャラの種類
                int kind = (int)Players[i].charakind;

                //プレーヤーの種類がやっぱり違った
                if (SaveLoad.Get_Party_List(i) != kind)
                {
                    //プレーヤーをデリート
                    Destroy(Players[i].gameObject);

                    // Unity defers Destroy to the end of the frame, so the old object still exists
                    // while its replacement is created.
                    playerMakeFlag = true;
                }
            }

            //プレーヤーの作成
            if (playerMakeFlag)
            {
                //プレーヤーを作成させよう
                Players[i] = Instantiate(PlayerOriginals[SaveLoad.Get_Party_List(i)]);
                // startSetting fills PlayerOriginals in CHARA_KIND order, so the saved kind value
                // doubles as its index, and the clone's charakind is set from the same value.
                Players[i].charakind = (SkillStatusFixingManager.CHARA_KIND)SaveLoad.Get_Party_List(i);
            }


            // These steps run for kept and new characters alike, so a reused object is reset for
            // the new battle; PlayerPoints needs an entry for every party slot.
            Players[i].firstSetting();
            Players[i].SetBasePoint(PlayerPoints[i]);

            //ステータスの設定
            Players[i].status.BattleDataInit();

            //ステージのプレーヤーの位置を設定する
            Players[i].transform.parent = this.transform;
            // New and reused characters start parked at local x -500, the same spot
            // PlayerStageInitPoint uses.
            Players[i].transform.localPosition = new Vector3(-500.0f, 0.0f, 0.0f);
            Players[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // charaIndex is the slot number; isCharacterOverLap and the auto loop's skill
            // reservations rely on it matching the array position.
            Players[i].charaIndex = i;
        }
    }

    /// <summary>
    /// キャラのレベルなどのデータを初期化する
    /// </summary>
    public void CharacterBattleDataAllInit()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            Players[i].status.BattleDataInit();
        }
    }

    /// <summary>
    /// キャラの表示を一括で変える
    /// </summary>
    /// <param name="display"></param>
    public void DisplayCharacter(bool display)
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            Players[i].DisplayCharacter(display);
        }
    }

    /// <summary>
    /// レンダカメラの設定
    /// </summary>
    /// <param name="renderCameraManager"></param>
    public void SettingRenderCamera(RenderCameraManager renderCameraManager)
    {
        foreach (CharaBase chara in Players)
        {
            if (chara == null)
            {
                continue;
            }

            chara.SetRenderCamera(renderCameraManager);
        }
    }


    /// <summary>
    /// キャラが重なってるかチェックします
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public bool isCharacterOverLap(int idx)
    {
        // Reports whether any later slot, by charaIndex, stands within OVERLAP_DISTANCE of slot
        // idx; positions go through Vector2, so z is ignored. For idx 0 every later slot is
        // checked and for the last slot none is, so each pair is tested only from its lower index.
        // Players[idx] must be filled.
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                continue;
            }
            //2番目以降のキャラだったらチェックを始める
            if (Players[i].charaIndex > idx && GameConst.OVERLAP_DISTANCE > Vector2.Distance(Players[i].transform.localPosition, Players[idx].transform.localPosition))
            {
                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// スコアを追加する
    /// </summary>
    /// <param name="index"></param>
    /// <param name="score"></param>
    public void AddScore(int index, long score)
    {
        // Unlike the loops, this indexes Players directly, so index must name a filled slot.
        Players[index].status.AddExp(score);

    }

    /// <summary>
    /// 獲得した経験値を保存する
    /// </summary>
    public void SaveAddExp(long[] addExps)
    {
        // addExps is indexed by slot and needs an entry for each slot. Each filled slot's amount
        // is added to the saved total of the character id at that party position, and then the
        // status's gained exp is cleared.
        for (int i = 0; i < Players.Length; i++)
        {
            CharaBase chara = Players[i];
            if (chara == null)
            {
                continue;
            }

            //キャラID
            int partyCharaID = GameManager.getInstance().charaStatusSaveData.GetPartyCharaId(i);
            GameManager.getInstance().charaStatusSaveData.Add_player_Exps(partyCharaID, addExps[i]);

            //獲得した経験値を初期化する
            chara.status.InitExp();

        }
    }

    /// <summary>
    /// 経験値獲得リザルト用データの作成
    /// </summary>
    /// <returns></returns>
    public ExpResultData CreateExpResultData()
    {
        // Empty slots keep the arrays' default zeros. allExps and levels come from the save data,
        // so they include this battle's gain only if SaveAddExp has already run.
        ExpResultData expResultData = new ExpResultData();

        expResultData.addExps = new long[GameConst.PARTY_PLAYER_MAX];
        expResultData.allExps = new long[GameConst.PARTY_PLAYER_MAX];
        expResultData.levels = new int[GameConst.PARTY_PLAYER_MAX];

        for (int i = 0; i < Players.Length; i++)
        {
            CharaBase chara = Players[i];
            if (chara == null)
            {
                continue;
            }

            //キャラID
            int partyCharaID = GameManager.getInstance().charaStatusSaveData.GetPartyCharaId(i);
            expResultData.addExps[i] = chara.status.GetItemAddExp();
            expResultData.allExps[i] = GameManager.getInstance().charaStatusSaveData.Get_player_Exps(partyCharaID);
            expResultData.levels[i] = GameManager.getInstance().charaStatusSaveData.Get_player_Levels(partyCharaID);

        }

        return expResultData;
    }

    /// <summary>
    /// バトル開始時
    /// </summary>
    public void BattleStart()
    {
        foreach (CharaBase chara in Players)
        {
            if (chara == null)
            {
                continue;
            }

            chara.BattleStart();

        }

        // Stopping any earlier loop first keeps a single auto coroutine alive across repeated
        // BattleStart calls.
        if (autoMoveCoroutine != null)
        {
            StopCoroutine(autoMoveCoroutine);
            autoMoveCoroutine = null;
        }
        autoMoveCoroutine = StartCoroutine(playerManagerAuto.AutoCoroutine());
    }

    /// <summary>
    /// バトル終了時
    /// </summary>
    public void BattleEnd()
    {
        if (autoMoveCoroutine != null)
        {
            StopCoroutine(autoMoveCoroutine);
            autoMoveCoroutine = null;
        }
    }

}//end of PlayerManager
