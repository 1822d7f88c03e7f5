/*
 * Runs the boss fight for a battle. StartObj registers the static instance and loads every BossObj
 * under Resources "Boss". setBossData works out life and gold from the level, boss type and stage,
 * then bossCreate instantiates the prefab whose name equals the BOSS_TYPE name. The boss's intro
 * calls setNowBossStart, which lets enemies spawn again. checkBossdead runs the death sequence
 * once every attack point is at zero, finishing through BossDead and Treasure by Invoke. The
 * battle timer's end leads to GameOverBoss.
 */
using UnityEngine;
using System.Collections.Generic;
public class BossManager : BattleObj
{

    /// <summary>
    /// bossCreate compares prefab names to these names with ToString, so each name must equal its
    /// prefab's name exactly.
    /// </summary>
    public enum BOSS_TYPE
    {
        NONE,
        KingSlime,//1
        BossGolem,//2
        BossKuzira,//3
        BossMukuro,//4
        BossDarkKing,//5
        BossDragon,//6
    }

    public event System.Action OnDead;
    /// <summary>
    /// Set in StartObj. getInstance returns null until then.
    /// </summary>
    static BossManager main;


    bool bossFlag;//ボスバトル開始フラグ
    long bossLife;
    long bossGold;
    int bossLevel;
    BossObj[] bossOriginal;
    BossObj craftedBoss;
    bool nowBossBattle;

    public System.Action OnBossStart;
    private BOSS_TYPE bossType;

    public string BossName { get; private set; }

    public override void StartObj(BattleManager mgr)
    {
        main = this;
        // Drops OnDead handlers left by earlier boss objects before a new boss subscribes.
        OnDead = null;
        base.StartObj(mgr);
        bossOriginal = Resources.LoadAll<BossObj>("Boss");
    }

    public void InitBoss()
    {
        if (craftedBoss != null)
        {
            // InitBoss destroys the current boss instance, if there is one, and clears the
            // reference.
            Destroy(craftedBoss.gameObject);
            craftedBoss = null;
        }
    }

    public static BossManager getInstance()
    {
        return main;
    }
    public static long GetBaseBossLife(int level)
    {
        // Level 3 gives 25000 + 75000 = 100000.
        return 25000 + ((level) * 25000);
    }
    public static long GetLevelToBossLife(long life, int level)
    {
        // Adds 25% of life per level, computed in float. Life 100000 at level 3 gives 100000 +
        // 75000 = 175000.
        return life + (long)(life * level * 0.25f);
    }

    public void setBossData(BOSS_TYPE type, int level)
    {
        bossLevel = level;
        long life = GetBaseBossLife(level);
        // Level 3 gives 250 + 600 + Random.Range(0, 90). The int overload excludes the top, so the
        // result is 850 to 939 before the per-type multiplier.
        long gold = 250 + (level * 200) + Random.Range(0, level * 30);

        // NONE, or any other value, leaves gold unmultiplied and BossName unchanged.
        switch (type)
        {
            case BOSS_TYPE.KingSlime:
                gold *= 1;
                BossName = "大王史莱姆";
                break;
            case BOSS_TYPE.BossGolem:
                gold *= 3;
                BossName = "巨人臂";
                break;
            case BOSS_TYPE.BossKuzira:
                gold *= 5;
                BossName = "霍耶朗格";
                break;
            case BOSS_TYPE.BossMukuro:
                gold *= 10;
                BossName = "阿修罗骸";
                break;
            case BOSS_TYPE.BossDarkKing:
                gold *= 15;
                BossName = "大魔王德拉莫斯";
                break;
            case BOSS_TYPE.BossDragon:
                gold *= 30;
                BossName = "恶龙";
                break;

        }

        StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
        // The stage adjustment comes first, and the level scaling is applied to its result.
        life = EnemyManager.AddLifeStageVal(stage, life);
        life = GetLevelToBossLife(life, level);

        bossFlag = true;
        bossType = type;
        bossLife = life;
        bossGold = gold;
        // bossCreate reads bossType, bossLife, bossGold and bossLevel, so they are set before this
        // call.
        bossCreate();
        battleManager.GetBattleTimer().StopTimerMove();
        // A handler is added on every call to setBossData.
        battleManager.GetBattleTimer().OnTimeEnd += bossGameOver;

    }

    /// <summary>アタックポイントをリストで取る</summary>
    public List<EnemyMove> getBossEnemyList()
    {
        return craftedBoss.getBossAttackPointList();
    }

    public long GetBossMaxLife()
    {
        long value = 0;
        // Sums the maxHp of every point after any subclass split. With integer division the sum
        // can fall just short of life.
        foreach (EnemyMove em in craftedBoss.getBossAttackPointList())
        {
            value += em.Status.maxHp;
        }
        return value;
    }

    public void bossCreate()
    {
        foreach (BossObj bos in bossOriginal)
        {
            // The first prefab whose name matches is instantiated.
            if (bos.name == bossType.ToString())
            {
                craftedBoss = Instantiate(bos);
                break;
            }
        }
        if (craftedBoss == null)
        {
            Library.LogError("bossCreate NotBOSSERR " + bossType.ToString());
        }
        // InitHitPoint runs the boss's firstMove right away. That method uses getInstance, which
        // StartObj has already set.
        craftedBoss.transform.parent = transform;
        craftedBoss.InitHitPoint(bossLife, bossGold, bossLevel);
        bossFlag = false;

        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.BOSS_FIRST);
        PlayerManager.GetInstance().PlayerAllWait();
        EnemyManager.getInstance().SetNotCreateFlag(true);

        // Read after InitHitPoint, so the UI bar shows subclass HP splits rather than the even
        // base split.
        long maxLife = getInstance().GetBossMaxLife();
        string bossName = getInstance().BossName;
        UI_Battle.main.SettingMaxLife(maxLife, bossName, "slimeKing", false);
        UI_Battle.main.UpdateLifePoint(maxLife, false, false);
    }
    void bossGameOver()
    {
        battleManager.GetBattleTimer().StopTimerMove();
        getInstance().GameOverBoss();
    }
    public void checkBossdead()
    {
        List<EnemyMove> aplis = getBossEnemyList();
        for (int i = 0; i < aplis.Count; i++)
        {
            // While any point has HP left, the arrow moves to the next live point in the boss's
            // order and the death sequence is skipped.
            if (aplis[i].getStatus().hp > 0)
            {
                craftedBoss.targetRiset();
                return;
            }
        }

        if (OnDead != null)
        {
            // Bosses subscribe DeadAnime here in firstMove, so the death animation starts before
            // the cleanup below.
            OnDead();
        }

        nowBossBattle = false;

        craftedBoss.targetErase();

        EnemyManager.getInstance().returnTargetArrow();//一応
        battleManager.GetBattleTimer().StopTimerMove();
        EnemyManager.getInstance().SetNotCreateFlag(true);
        EnemyManager.getInstance().EnemyAllDelete();//一応
        EffectManager.main.EffectOff();


        EffectMain eff_1 = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.BossDeadBom);
        eff_1.transform.localPosition = craftedBoss.transform.localPosition;
        SoundBgm.main.FeadOutBGM();
        PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.TURN);
        // BossDead destroys the boss 2.5 s later and schedules Treasure 3.5 s after that, so
        // victory starts about 6 s after the last point drops.
        Invoke("BossDead", 2.5f);

    }

    void BossDead()
    {
        nowBossBattle = false;
        Destroy(craftedBoss.gameObject);
        Invoke("Treasure", 3.5f);
    }

    void Treasure()
    {
        GameManager.getInstance().StartVictory();
    }

    public void setNowBossStart()
    {
        nowBossBattle = true;
        EnemyManager.getInstance().SetNotCreateFlag(false);

        float hp = GameManager.getInstance().specialItemDataBase.GetPlayerHp();

        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.BOSS_SCENE);

        if (OnBossStart != null)
        {
            OnBossStart();
        }

        if (SaveLoad.GetTutorialHelp() == (int)SaveLoad.TUTORIAL_KIND.STEP_BOSS_INIT)
        {
            DialogBase dialog = DialogManager.GetInstance()
                .createDialog(null, "BOSS攻略！", "终于到BOSS战了！\n将其各部位的HP全部降为0之后才能击败它!\n[ff0000]攻击弱点部位可造成5倍伤害[-]哦!\n点击弱点集中攻击吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            // In the tutorial step the time scale is set to 0 while the dialog is open. Closing it
            // restores the battle speed.
            Library.timeScaleChange(0);

            dialog.OnClose += () =>
            {
                Library.UpdateBattleTimeSpeed();
            };
        }

    }

    public void GameOverBoss()
    {
        EnemyManager.getInstance().SetNotCreateFlag(true);
        // Stops the boss's coroutines and starts its game-over sequence.
        craftedBoss.setGameOverMove();
        nowBossBattle = false;
        EnemyManager.getInstance().returnTargetArrow();//一応
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.GAMEOVER_SCENE);
    }

    /// <summary>今ボスバトル中？</summary>
    public bool getBossBattleNow()
    {
        return nowBossBattle;
    }

}
