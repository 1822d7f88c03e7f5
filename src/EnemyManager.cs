/*
 * Runs the enemy side of a battle: a fixed pool of enemy objects, the timed spawning that fills
 * it, the remaining-enemy count and target picking. StartObj clears the old pool, reads the
 * selected stage and starts a coroutine that builds the pool, slot 0 as the leader, before
 * starting the spawn loop. On normal stages the loop refills free pool slots with weighted random
 * types until the count is nearly spent, then spawns the leader once as a boss; boss stages spawn
 * nothing here. Target queries read the pool, or the boss manager's list in the boss scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class EnemyManager : BattleObj {
    public static EnemyManager main;

    /// <summary>
    /// Size of the whole pool including the leader, so 49 normal slots exist.
    /// </summary>
    public const int MAX_ENEMY = 50;

    [SerializeField]
    private EnemyMove enemyOriginal;
    [SerializeField]
    private EnemyLeader enemyLeaderOriginal;
    [SerializeField]
    private GameObject EnemyTargetArrow;

    [SerializeField]
    private EnemyWeapon EnemyWeaponOriginal;

    //敵キャラの内容
    [System.NonSerialized]
    public List<EnemyStatus.ENEMY_TYPE> enemyTypes;
    /// <summary>
    /// Weights matched by index to enemyTypes; they need not add up to any fixed total, because
    /// spawning draws against their sum.
    /// </summary>
    [System.NonSerialized]
    public List<float> enemyPars;
    /// <summary>
    /// Types and weights used instead for the single leader spawn.
    /// </summary>
    [System.NonSerialized]
    public List<EnemyStatus.ENEMY_TYPE> leaderTypes;
    [System.NonSerialized]
    public List<float> leaderPars;



    public EnemyWeaponManager GetEnemeyWeaponManager
    {
        get;
        private set;
    }

    /// <summary>
    /// Enemies still to be defeated; it starts at the stage's enemy count and is lowered through
    /// DecreaseEnemyCount.
    /// </summary>
    private int _enemyCount;
    private int enemycountMax;
    /// <summary>
    /// Set when the remaining count is nearly reached, so the next spawn makes the leader boss;
    /// NormalBossCreateEnd then stops normal spawning and counting.
    /// </summary>
    private bool NormalBossCreate;
    public bool NormalBossCreateEnd;

    /// <summary>
    /// Each spawn resets this to 3, and DelCrateTimer counts it down so that three calls force an
    /// extra spawn.
    /// </summary>
    private int deadCreateCount;
    private bool NotCreateFlag;

    private EnemyMove leaderObj;

    private float StageCounterTime;

    private bool isFirstBossBattle;
    private int firstBossBattleDeadEnemy;
    /// <summary>
    /// Number of pool slots spawning may use: a third of the enemy count, clamped when spawning.
    /// </summary>
    private int EnemyNum = 10;

    /// <summary>
    /// Closest target found by the last AttackTargetEnemys call; getEnemyNear returns it.
    /// </summary>
    private EnemyMove NearBestEnemyData;

    [SerializeField]
    private GameObject _weaponTarget;



    public enum ENEMY_STAGE_TYPE
    {
        NORMAL = 0,
        BOSS,
        DRAGON
    }


    //存在中ののEnemyMove
    private List<EnemyMove> _enemys;

    public ENEMY_STAGE_TYPE stageType;

    private EnemyManager_Count enemyManager_Count;

    private float CreateTimer = 0;

    /// <summary>
    /// The static instance is set here, so getInstance returns null before this runs.
    /// </summary>
    private void Start()
    {
        main = this;
    }

    public override void StartObj(BattleManager mgr)
    {
      

        // These helpers are created only on the first start and kept across later starts.
        if (GetEnemeyWeaponManager == null)
        {
            GetEnemeyWeaponManager = new EnemyWeaponManager(this, EnemyWeaponOriginal);
        }

        if (enemyManager_Count == null)
        {
            enemyManager_Count = new EnemyManager_Count(this);
        }

        base.StartObj(mgr);
        EnemyClear();
        InitEnemyStageData();

        // The pool is built in a coroutine that waits after each object, so filling all 50 slots
        // takes at least half a second.
        StartCoroutine(ReadyCreateEnemy());

    }


    /// <summary>
    /// //敵をあらかじめ作っておいてCreateDataからステータスを指定し、敵を作る
    /// </summary>
    /// <returns></returns>
    private IEnumerator ReadyCreateEnemy()
    {

        _enemys = new List<EnemyMove>();

        
        for (int i = 0; i < MAX_ENEMY; i++)
        {

            bool leader=false;

            // Slot 0 becomes the leader and is kept out of _enemys, so _enemys[k] holds the enemy
            // with id k + 1.
            if (i == 0) { leader = true; }

            EnemyMove ene;
            if (leader)
            {
                ene = Instantiate(enemyLeaderOriginal);
            }
            else
            {
                ene = Instantiate(enemyOriginal);
            }

            ene.transform.parent = transform;
            ene.setErase();//消滅状態で生成
            ene.setId(i);
            ene.SetEnemyManager(this);

            if (leader) { 
                leaderObj = ene;
                ene.gameObject.name = "EnemyLeader" + i; 
            }
            else
            {
                _enemys.Add(ene);
                ene.gameObject.name = "Enemy" + i;
            }
            yield return new WaitForSeconds(0.01f);

        }
         
         
        // Weapon lists are set up only once the whole pool exists.
        GetEnemeyWeaponManager.InitEnemyWeaponList();

        StopCoroutine(UpdateCreateEnemy());
        StartCoroutine(UpdateCreateEnemy());

    }


    //一定間隔で敵を生成する
    private IEnumerator UpdateCreateEnemy()
    {
        // Each pass waits a frame; while the game is not stopped, it spawns once and then waits
        // 0.6 seconds.
        while (true)
        {
            yield return null;
            if (!GameManager.getInstance().isGameStop())
            {
                createEnemy();
                yield return new WaitForSeconds(0.6f);
            }

        }
    }

    //敵をカウントする
    public void EnemyCountInit()
    {
        // With 30 enemies, EnemyNum becomes 10.
        _enemyCount = enemycountMax;
        EnemyNum = _enemyCount / 3;

        NormalBossCreate = false;
        NormalBossCreateEnd = false;
        enemyManager_Count.countStartFirst = false;

        // The battle timer and the life bar are reset along with the count.
        battleManager.GetBattleTimer().SetTimer();
        SettingNormalStageTimer();

        enemyManager_Count.StartEnemyCount(_enemyCount);

    }

    //敵のステージ情報を読む
    public void InitEnemyStageData()
    {

        

        StageDataBase seldata = StageDataBaseManager.getInstance().getNowSelStage();
        enemycountMax = seldata.enemyNum;

        EnemyCountInit();
        // Stage ranks not listed keep the previous stageType, and DRAGON is never chosen here.
        switch (seldata.rank)
        {
            case StageDataBase.STAGE_RANK.NORMAL:
            case StageDataBase.STAGE_RANK.RANDOM:
                stageType = ENEMY_STAGE_TYPE.NORMAL;
                break;
            case StageDataBase.STAGE_RANK.BOSS:
            case StageDataBase.STAGE_RANK.RAID:
                stageType = ENEMY_STAGE_TYPE.BOSS;
                break;
        }
        

        // The timer is stopped for every stage type; normal stages also hook normalTimeOver to its
        // end event.
        battleManager.GetBattleTimer().StopTimerMove();
        

        if (stageType == ENEMY_STAGE_TYPE.NORMAL)
        {
            SettingNormalStageTimer();
            battleManager.GetBattleTimer().OnTimeEnd += normalTimeOver;
        }
        else if (stageType == ENEMY_STAGE_TYPE.BOSS)
        {
            isFirstBossBattle = true;
            firstBossBattleDeadEnemy = 0;
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_BOSS_MSG);
        }

    }


    //消した数だけ敵を減らす
    public void DecreaseEnemyCount(int decrease)
    {
        _enemyCount -= decrease;

        // The battle life bar is fed the remaining enemy count, not hit points.
        UI_Battle.main.UpdateLifePoint(_enemyCount, false, true);
        UI_Battle.main.SetTimeDamageDisplay(false);

    }

    private void normalTimeOver()
    {
        
        battleManager.GetBattleTimer().StopTimerMove();
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.GAMEOVER_SCENE);
        GameManager.getInstance().NormalGameOver();
        // The handler unhooks itself, so a later normal stage that hooks it again does not get two
        // calls.
        battleManager.GetBattleTimer().OnTimeEnd -= normalTimeOver;
    }



    public static EnemyManager getInstance()
    {
        return main;
    }



    public void createEnemy()
    {
        deadCreateCount = 3;
        // With EnemyNum 10 this is Range(2,2), which returns 2; with 40 it is Range(2,10), giving
        // 2 to 9 because the int upper bound is excluded.
        int oneCreateEnemy = UnityEngine.Random.Range(2, EnemyNum / 4);
        //ボス戦ならやらない
        if (this.stageType == ENEMY_STAGE_TYPE.BOSS)
        {
            return;
        }
        else if (this.stageType == ENEMY_STAGE_TYPE.NORMAL)
        {
            //レイドはやらない
            if (NormalBossCreateEnd)
            {
                return;
            }

            int cou = 0;
            int activeSlots = EnemyNum < _enemys.Count ? EnemyNum : _enemys.Count;
            // Counts living enemies among the active slots, at most the whole pool.
            for (int i = 0; i < activeSlots; i++)
            {
                if (_enemys[i].getDead()) { continue; }
                cou++;
            }
            // With no enemies alive, the batch becomes half the active slots, for example 5 of 10.
            if (cou == 0)
            {
                oneCreateEnemy = EnemyNum / 2;
            }
            // Once the living enemies plus the batch reach the enemies left, the batch halves and
            // the next spawn becomes the leader boss; 4 alive, a batch of 3 and 6 left gives a
            // batch of 1.
            if (cou + oneCreateEnemy >= _enemyCount)
            {
                oneCreateEnemy /= 2;

                if(!NormalBossCreateEnd)
                NormalBossCreate = true;
            }
        }
        else if (this.stageType == ENEMY_STAGE_TYPE.BOSS)
        {
            oneCreateEnemy += 20;
        }

        if (NotCreateFlag) { return; }
        // EnemyNum is clamped to between 1 and the pool size before slots are scanned, so a stage
        // of 0 to 5 enemies still uses one slot.
        if (EnemyNum >= MAX_ENEMY) { EnemyNum = MAX_ENEMY; }
        if (EnemyNum <= 1) { EnemyNum = 1; }
        if (EnemyNum >= _enemys.Count) { EnemyNum = _enemys.Count; }

        for (int i = 0; i < EnemyNum; ++i)
        {
            if (oneCreateEnemy <= 0) { break; }
            // Only slots whose objects are inactive are refilled, and each refill spends one from
            // the batch.
            if (!_enemys[i].gameObject.activeSelf)
            {

                oneCreateEnemy--;
                
                int enemyIndex=-1;


                float totalPars = 0;

                List<EnemyStatus.ENEMY_TYPE> enenmytypes = enemyTypes;
                List<float> enenmypars = enemyPars;
                if (NormalBossCreate)
                {
                    enenmytypes = leaderTypes;
                    enenmypars = leaderPars;
                }


                for (int j = 0; j < enenmytypes.Count; j++)
                {
                    totalPars = totalPars + enenmypars[j];
                }


                // Weighted pick: with weights 3 and 1, a roll of 3.5 first fits under the running
                // sum of 4 at index 1, so the second type is chosen.
                float roll = Library.getRandomFloat(0, totalPars);
                
                float counter = 0;


                for (int j = 0; j < enenmytypes.Count; j++)
                {
                    
                    counter = counter + enenmypars[j];
                    if (roll <= counter) { enemyIndex = j; break; }

                }
                


                // The leader object, not the free slot, receives the boss spawn, and the life bar
                // switches to the leader's hit points.
                if (NormalBossCreate) 
                {

                    NormalBossCreate = false;
                    NormalBossCreateEnd = true;
                    leaderObj.CreateData(enenmytypes[enemyIndex], 12f, 1.5f, EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS);
                    UI_Battle.main.SettingMaxLife(leaderObj.Status.maxHp, leaderObj.Status.name+"(ボス)", "ene_slime_g1", false);
                    UI_Battle.main.UpdateLifePoint(leaderObj.Status.maxHp, false,false);
                }
                else if(this.stageType==ENEMY_STAGE_TYPE.BOSS)
                {
                    _enemys[i].CreateData(enenmytypes[enemyIndex], 0.7f, 1f, EnemyStatus.ENEMY_CONDITION.NORMAL);

                }
                else
                {
                    _enemys[i].CreateData(enenmytypes[enemyIndex], 1f, 1f, EnemyStatus.ENEMY_CONDITION.NORMAL);

                }

            }
        }



    }




    //生きている敵の中からランダムで一個取り出す
    public EnemyMove getEnemyRandom()
    {
        // Indexes of selectable enemies are collected first, so the random pick lands only on
        // live, visible ones; it returns null when none qualify.
        List<EnemyMove> enemys = getEnemys();
        List<int> listNum = new List<int>();
        for (int i = 0; i < enemys.Count; i++)
        {
            if (!IsSelectOkEnemy(enemys[i])) { continue; }
            listNum.Add(i);
        }

        if (listNum.Count == 0)
        {
            return null;
        }
        int nu = listNum[UnityEngine.Random.Range(0, listNum.Count)];
        return enemys[nu];
    }

    /// <summary>
    /// Clears FlashFlag on every listed enemy, then collects each selectable enemy other than the
    /// given id whose distance is within the range scaled by its size, remembering the nearest.
    /// Returns null when nothing is in range, leaving the arrow where it was.
    /// </summary>
    public List<EnemyMove> AttackTargetEnemys(Vector3 point, int id, float distance = 50f)
    {
        List<EnemyMove> targets = new List<EnemyMove>();

        List<EnemyMove> enemys = getEnemys();
        float bestDistance = float.MaxValue;

        NearBestEnemyData = null;

        for (int i = 0; i < enemys.Count; i++)
        {
            enemys[i].FlashFlag = false;
            if (!IsSelectOkEnemy(enemys[i])) { continue; }

            if (enemys[i].getId() == id) { continue; }

            float belongDistance = Vector2.Distance(point, enemys[i].transform.position);

            if (belongDistance <= distance * enemys[i].getStatus().size)
            {
                targets.Add(enemys[i]);

                // Ties go to the later enemy in the list because of the <= test.
                if (belongDistance <= bestDistance)
                {
                    bestDistance = belongDistance;
                    NearBestEnemyData = enemys[i];
                  }

            }
        }

        if (NearBestEnemyData == null)
        {
            return null;
        }
        returnTargetArrow();

        EnemyTargetArrow.transform.localScale = new Vector3(1, 1, 1);
        EnemyTargetArrow.gameObject.SetActive(true);
        EnemyTargetArrow.transform.eulerAngles = new Vector3(0, 0, 0);
        // Parenting the arrow to the target makes it follow that enemy until returnTargetArrow
        // takes it back.
        EnemyTargetArrow.transform.parent = NearBestEnemyData.transform;
        
        if(GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE)
        {
            EnemyTargetArrow.transform.localPosition = new Vector3(0, 1, 0);
        }
        else
        {
            EnemyTargetArrow.transform.localPosition = new Vector3(0, 80, 0);
        }

        return targets;
    }

    public void returnTargetArrow()
    {
        EnemyTargetArrow.transform.parent = this.gameObject.transform;
        EnemyTargetArrow.gameObject.SetActive(false);
    }

    public EnemyMove getEnemyNear()
    {
       
        return NearBestEnemyData;
    }

    private List<EnemyMove> getEnemys()
    {
        // A new list of the pool plus the leader, so callers can change it without touching
        // _enemys; in the boss scene the boss manager's list is used instead and EnemyNum is set
        // to its size.
        List<EnemyMove> enemys = new List<EnemyMove>(_enemys);
        enemys.Add(leaderObj);

        if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE)
        {
            enemys = BossManager.getInstance().getBossEnemyList();
            EnemyNum = enemys.Count;
        }
        
        

        return enemys;
    }

    private bool IsSelectOkEnemy(EnemyMove enemy)
    {
        // Missing, inactive, dead or hidden enemies can't be picked or targeted.
        if (enemy == null || !enemy.gameObject.activeSelf || enemy.getDead() || enemy.Status.IsHiding) { return false; }

        return true;
    }

    /// <summary>
    /// Destroys every pool object and the leader and stops all coroutines, the spawn loop included,
    /// so StartObj must rebuild the pool afterwards.
    /// </summary>
    public void EnemyClear()
    {
        EnemyTargetArrow.gameObject.SetActive(false);
        EnemyTargetArrow.transform.parent = this.gameObject.transform;
        if (_enemys != null)
        {
            for (int i = 0; i < _enemys.Count; i++)
            {
                _enemys[i].ShadowDestroy();
                Destroy(_enemys[i].gameObject);
                _enemys[i] = null;
            }

            _enemys = null;
        }
        if (leaderObj != null)
        {
            leaderObj.ShadowDestroy();
            Destroy(leaderObj.gameObject);
            leaderObj = null;
        }

        GetEnemeyWeaponManager.ClearEnemyWeaponList();

        NormalBossCreate = false;
        NormalBossCreateEnd = false;
        NotCreateFlag = false;

        StopAllCoroutines();
    }

    //ランダム生成の時間を削る
    public void DelCrateTimer()
    {
        // The third call since the last spawn triggers an immediate spawn, which resets the count
        // to 3.
        deadCreateCount--;
        if (deadCreateCount <= 0)
        {
            createEnemy();
        }
    }

    //テスト用、表示用スライムを生成
    public void DebugEnemyOne()
    {

        // Only the first pool slot gets a slime with very high hit points; every other slot is
        // erased.
        _enemys[0].CreateData(EnemyStatus.ENEMY_TYPE.Slime1, 1, 1, EnemyStatus.ENEMY_CONDITION.NORMAL);
        _enemys[0].SetMaxHP(999999999);
        _enemys[0].SetMaxHP(999999999);
        for (int i = 1; i < _enemys.Count; i++)
        {
            _enemys[i].setErase();
        }

    }

    public void SetNotCreateFlag(bool flag)
    {
        NotCreateFlag = flag;
    }

    public void EnemyAllDelete()
    {
        for (int i = 0; i < _enemys.Count; i++)
        {
            _enemys[i].dead();
        }

    }

    public static long GetBaseLife(int level)
    {   
        // The int upper bound is excluded, so level 2 gives 120 + 200..299, which is 320 to 419.
        return 120 + UnityEngine.Random.Range(level * 100, (level * 150));
    }

    public static long AddLifeStageVal(StageDataBase stage, long life)
    {

        // LifeVal is a fraction added on top, so 0.5 turns 1000 into 1500, with the addition cut
        // to an int.
        if (stage.LifeVal != 0) {

            int LifeVal = (int)(life * stage.LifeVal);
            life += LifeVal;
        }
        return life;
        
    }

    public void DeadEnemy()
    {
        // Deaths are counted only once a boss stage has been started through InitEnemyStageData.
        if (isFirstBossBattle)
        {
            firstBossBattleDeadEnemy++;
        }
    }

    public int GetFirstBossBattleDeadEnemy()
    {
        return firstBossBattleDeadEnemy;
    }

    public Vector3 GetEnemyTargetPoint()
    {
        return _weaponTarget.transform.localPosition;
        
    }

    private void SettingNormalStageTimer()
    {
        // The life bar uses the stage's total enemy count as its maximum.
        UI_Battle.main.SettingMaxLife(enemycountMax, "怪兽群","ene_slime_g1",false);
        UI_Battle.main.UpdateLifePoint(enemycountMax,false,true);
    }

}
