/*
 * Base for the boss prefabs. It holds the serialized attack points, a target arrow and the
 * dialogue list that subclasses fill. BossManager calls InitHitPoint, which splits life and gold
 * evenly, stores the level and calls the virtual firstMove. Overrides start an intro coroutine
 * that ends in bossStart, which notifies BossManager, shows the arrow and starts dialogue.
 * setGameOverMove and DeadAnime stop the running coroutines before playing their own sequences.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossObj : MonoBehaviour
{
    /// <summary>
    /// Indexes into AttackPoints, set by subclasses in firstMove and read by targetRiset.
    /// </summary>
    protected List<int> targetOrderList;

    [SerializeField]
    protected SmoothMoves.BoneAnimation animeObj;

    [SerializeField]
    GameObject targetOriginal;//ターゲット矢印オリジナル
    GameObject targetObj;//ターゲット矢印
    [SerializeField]
    protected List<EnemyMove> AttackPoints;//攻撃ポイント
    float targetTimer;//ターゲット変更時間
    /// <summary>
    /// Stays false until bossStart. targetErase and GameOver set it back to false.
    /// </summary>
    protected bool normalMoveOk;//線形の動きをしてもよいか
    /// <summary>
    /// Set by SettingHomeMapMode so that Update no longer calls Move.
    /// </summary>
    bool homeObj;
    private int _bossLevel;

    protected List<SerifuData> SerifuDataList = new List<SerifuData>();
    private float gameOverMoveX = -400f;
    protected bool isGameOverMove = true;

    private void Start()
    {
        normalMoveOk = false;

        // BossManager calls InitHitPoint right after Instantiate, so firstMove runs before Start.
        // targetObj exists only by the time the intro reaches bossStart.
        targetObj = UnityEngine.Object.Instantiate(targetOriginal);

        targetObj.transform.parent = transform;


        targetObj.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (homeObj == true) return;

        Move();


    }

    public void targetErase()
    {
        normalMoveOk = false;
        targetObj.gameObject.SetActive(false);
    }

    public void targetRiset()
    {
        // Walks the order list and puts the arrow on the first point with HP above zero. If none
        // has HP left, the arrow stays where it was.
        for (int i = 0; i < targetOrderList.Count; i++)
        {
            EnemyMove part = AttackPoints[targetOrderList[i]];
            if (part.getStatus().hp > 0)
            {
                Vector3 s = part.transform.localPosition;
                // Moving z by -24 places the arrow in front of the part.
                s.z -= 24f;
                targetObj.transform.localPosition = s;

                targetObj.gameObject.SetActive(true);
                part.setTargetWeak(true);
                return;
            }
        }

    }

    /// <summary>最初の体力設定</summary>
    public virtual void InitHitPoint(long life, long gold, int level)
    {
        for (int i = 0; i < AttackPoints.Count; i++)
        {
            AttackPoints[i].CreateData(EnemyStatus.ENEMY_TYPE.Boss, 1.0f, 1.0f, EnemyStatus.ENEMY_CONDITION.BOSS);
            // Even split with integer division. Life 100000 over 4 points gives 25000 each, and
            // life 10 over 3 points gives 3 each.
            AttackPoints[i].SetMaxHP(life / AttackPoints.Count);
            AttackPoints[i].SetGold(gold / AttackPoints.Count);
        }
        // Stored before firstMove because the base firstMove uses it to scale attack power.
        _bossLevel = level;
        firstMove();
    }

    /// <summary>ボスが登場する時</summary>
    public void bossStart()
    {
        BossBgmPlay();

        BossManager.getInstance().setNowBossStart();

        normalMoveOk = true;

        targetRiset();

        // Dialogue starts 0.5 s after the fight begins.
        Invoke("BossSerifu", 0.5f);
    }

    private void BossSerifu()
    {
        // The coroutine runs on this boss, so StopAllCoroutines in DeadAnime or setGameOverMove
        // also ends the dialogue.
        BossSerifuManager SerifuManager = new BossSerifuManager(SerifuDataList);
        StartCoroutine(SerifuManager.BossSerifuUpdater());
    }

    /// <summary>ボスバトルのBGM再生</summary>
    protected virtual void BossBgmPlay()
    {
        SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.boss, true);
    }

    /// <summary>動いてもよい？</summary>
    public bool getMoveOk()
    {
        return normalMoveOk;
    }

    /// <summary>BossObjの最初の動き。何秒に何をするか</summary>
    public virtual void firstMove()
    {
        BossManager.getInstance().OnDead += DeadAnime;

        foreach (EnemyMove em
            in getBossAttackPointList())
        {
            em.EnemyAttack.PowerAddToLevel(_bossLevel);
        }
    }

    /// <summary>BossObjの動き。</summary>
    public virtual void Move()
    {
    }

    /// <summary>アタックポイントをリストで取る</summary>
    public List<EnemyMove> getBossAttackPointList()
    {
        return AttackPoints;
    }

    /// <summary>ゲームオーバーの動き</summary>
    public void setGameOverMove()
    {
        // Stops the intro and dialogue coroutines before the game-over sequence starts.
        StopAllCoroutines();
        StartCoroutine(GameOver());
    }

    /// <summary>ゲームオーバーの動き コルーチン</summary>
    protected virtual IEnumerator GameOver()
    {

        normalMoveOk = false;

        UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.Num);
        // Sets the time scale back to 1, which a paused tutorial dialog may have set to 0.
        Library.timeScaleChange(1);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, true, 1.0f, 0.8f);
        SoundBgm.main.FeadOutBGM();

        yield return new WaitForSeconds(1.5f);


        // Subclasses can clear isGameOverMove to keep the boss still. Otherwise it moves left 400,
        // then right 200.
        if (isGameOverMove)
        {
            iTween.MoveAdd(gameObject, iTween.Hash("x", gameOverMoveX, "time", 0.3f,
            "easeType", iTween.EaseType.linear));
        }

        yield return new WaitForSeconds(0.1f);

        PlayerManager.GetInstance().PlayerDead();

        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1.0f, 0.8f);

        ShackManager.getInstance().shake(20.1f);



        yield return new WaitForSeconds(0.5f);

        if (isGameOverMove)
        {
            iTween.MoveAdd(gameObject, iTween.Hash(
                "x", 200, "time", 1.5f,
                "easeType", iTween.EaseType.linear));
        }

        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
    }

    public void SettingHomeMapMode()
    {
        List<EnemyMove> aplis = getBossAttackPointList();
        foreach (EnemyMove em in aplis)
        {
            // Home-map mode hides every attack point and stops Move through homeObj.
            em.gameObject.SetActive(false);
        }
        homeObj = true;
    }

    /// <summary>ボスが倒れたときのアニメーション</summary>
    protected virtual void DeadAnime()
    {
        StopAllCoroutines();
        Library.timeScaleChange(1);
        if (animeObj != null)
        {
            animeObj.Play("dead");
        }
    }

    public class SerifuData
    {
        public SerifuData(string[] serifuList,
            StageDataBase.STAGE_RANK rank, int level, Vector3 point)
        {
            SerifuList = serifuList;
            Rank = rank;
            Level = level;
            SerifuPoint = point;
        }

        public Vector3 SerifuPoint { get; private set; }
        public string[] SerifuList { get; private set; }
        public StageDataBase.STAGE_RANK Rank { get; private set; }
        public int Level { get; private set; }

    }
}
