/*
 * Runs one enemy from spawn to removal. CreateData derives HP, gold, damage modifier and weapon
 * settings from the enemy type, stage level and strength, then enemyInit places the enemy
 * according to its movement family. Each frame, Update calls the virtual Move hook, restores tint
 * colors and runs a state machine on Status.nowStatus: normal movement and attacks, damage, hold,
 * or death. Outside code drives changes through Hold, Blow, push and dead. For non-boss enemies,
 * dead goes through Godead, which picks a death animation that ends in setErase hiding the object.
 * Status is the shared record that the damage, bad-status and attack helpers read, and
 * FirstCrateData must have built the stun star, gauge and EnemyAttack before CreateData uses them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static EnemyWeapon;
using UnityEngine.UI;

public class EnemyMove : MonoBehaviour
{
    /// <summary>
    /// Ghost phase: 0 while gohostMove fades the sprite in, 1 once it has moved on to groundMove.
    /// gohostInit resets it to 0.
    /// </summary>
    private int gohostScene = 0;
    private float gohostTimer = 0f;
    /// <summary>
    /// Target point of a hold, with x already clamped to ±320 by holdInit. holdMove tweens toward
    /// it every frame while the state is HOLD.
    /// </summary>
    private Vector3 holdPoint;
    private float holdTimer;
    /// <summary>
    /// Passed as the iTween time for each hold MoveUpdate step, so smaller values pull the enemy to
    /// holdPoint faster. Hold overwrites it with its speed argument.
    /// </summary>
    private float holdSpeedTimer = 0.3f;
    /// <summary>
    /// Looked up lazily in CreateData for non-boss enemies. Until then colorUpdate returns early,
    /// and any movement or death code that uses it would have nothing to draw on.
    /// </summary>
    private EnemyAnimeBase _animeBase;
    private EnemyManager enemyManager;
    [SerializeField]
    private EnemyShadow ShadowObj;
    [SerializeField]
    private GameObject kirakira;

    private StanStartAnime _stanStar;
    private DisplayEnemyAttackGage _attackGage;

    /// <summary>
    /// Written only through setTargetWeak; this class never reads it.
    /// </summary>
    public bool targetWeak
    {
        get;
        private set;
    }

    /// <summary>
    /// Created in FirstCrateData (or in setErase if still null) and kept for the object's life. The
    /// same instance is handed to EnemyMove_Damage, so both sides see each other's changes.
    /// </summary>
    public EnemyStatus Status
    {
        get;
        private set;
    }
    public EnemyAttackMove EnemyAttack
    {
        get;
        private set;
    }
    public EnemyMove_Damage EnemyDamageManager
    {
        get;
        private set;
    }
    public EnemyBadStatus EnemyBadStatusManager
    {
        get;
        private set;
    }

    /// <summary>
    /// Guards FirstCrateData, so the stun star, the attack gauge and EnemyAttack are built only
    /// once per component even when CreateData runs many times.
    /// </summary>
    private bool _isFirstCreate = false;

    /// <summary>
    /// Order per frame: the subclass Move hook, then color recovery, then the state machine, then
    /// the bad-status timers.
    /// </summary>
    void Update()
    {
        Move();
        colorUpdate();
        enemyMoveUpdate();

        // The bad-status manager exists only after CreateData, so this check keeps Update from
        // failing on a freshly spawned object.
        if(EnemyBadStatusManager != null)EnemyBadStatusManager.UpdateStatus();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Only the first call sets pushEnd and plays the sound; later calls do nothing until something
    /// else clears pushEnd.
    /// </summary>
    public void push()
    {
        if (!Status.pushEnd)
        {
            Status.pushEnd = true;
            SoundManager.main.Play(SoundManager.SOUND_TYPE.button5,false,1f,0.8f);
        }
    }

    /// <summary>
    /// Loads the two status-icon prefabs from Resources, parents them to this enemy 60 units above
    /// its pivot and hides them. It then builds EnemyAttack around the gauge and the weapon
    /// manager.
    /// </summary>
    void FirstCrateData()
    {
        if (_isFirstCreate) return;

        _isFirstCreate = true;

        if (Status == null) Status = new EnemyStatus();

        //状態異常用のスタースタートを生成
        GameObject statusIcon = Instantiate(Resources.Load("Enemy/EnemyStatusIcon/EnemyStanStar")) as GameObject;
        _stanStar = statusIcon.GetComponent<StanStartAnime>();
        // Parenting first and then setting localPosition makes the icon follow the enemy at a
        // fixed offset.
        _stanStar.transform.parent = this.transform;
        _stanStar.transform.localPosition = new Vector3(0, 60, 0);
        _stanStar.gameObject.SetActive(false);

        GameObject attackGage = Instantiate(Resources.Load("Enemy/EnemyStatusIcon/EnemyAttackGages")) as GameObject;
        _attackGage = attackGage.GetComponent<DisplayEnemyAttackGage>();
        _attackGage.transform.parent = this.transform;
        _attackGage.transform.localPosition = new Vector3(0, 60, 0);
        _attackGage.gameObject.SetActive(false);

        // Built once here, so every later CreateData call reuses the same attack controller and
        // only restarts it through StartEnemyAttack.
        EnemyAttack = new EnemyAttackMove(_attackGage, EnemyManager.getInstance().GetEnemeyWeaponManager);
    }

    /// <summary>
    /// Configures the enemy for a new spawn. The per-type switch sets base stats, then strength,
    /// level and stage scale them, and treasure types get fixed HP. Finally the enemy is placed,
    /// its animation is set, and its attack is started or disabled. Bosses leave early with only
    /// the damage and bad-status managers, so they get no placement, HP or attack setup here.
    /// </summary>
    public virtual void CreateData(EnemyStatus.ENEMY_TYPE type, float strong = 1.0f, float size = 1.0f, EnemyStatus.ENEMY_CONDITION condition = EnemyStatus.ENEMY_CONDITION.NORMAL)
    {
        FirstCrateData();

        bool isTreasure = false;

        // The stage level feeds the base life, the gold bonus and the attack power. setHp starts
        // from the level's base life, and each case scales it.
        int level = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevelToStageTypeVal();
        long setHp = EnemyManager.GetBaseLife(level);
        Status.condition = condition;
        Status.nowStatus = EnemyStatus.NOW_STATUS.NORMAL;
        Status.typeEnemy = type;
        // For a boss the damage manager gets a null animation base, and no shadow, gold, HP or
        // attack is set up on this path.
        if (type == EnemyStatus.ENEMY_TYPE.Boss)
        {
            EnemyDamageManager = new EnemyMove_Damage(this, Status, null);
            EnemyBadStatusManager = new EnemyBadStatus(this, _stanStar);
            return;
        }

        if(ShadowObj != null) ShadowObj.gameObject.SetActive(true);

        if (_animeBase == null)
        {
            _animeBase = this.GetComponent<EnemyAnimeBase>();
        }
        // Reactivates a pooled object. The sparkle effect is switched off by default and turned
        // back on only for GoldSlime.
        gameObject.SetActive(true);
        kirakira.SetActive(false);
        _stanStar.gameObject.SetActive(false);

        int gold = 0;

        int cristal = 0;
        int attackPar = 0;
        // Seconds used by StartEnemyAttack. A NORMAL_BOSS condition replaces the 8–12 s range with
        // 4–6 s.
        float attackTime = Random.Range(8f,12f);



        Status.condition = condition;
        EnemyWeaponStatus weaponStatus = null;
        _animeBase.InitPosition();
        // Worked example: with a base life of 1000, Ghost1 gives 2000 HP and a damage modifier of
        // 1.5. It has a 1 in 8 chance of 25 to 44 gold, because the int Random.Range excludes its
        // upper bound.
        switch (type)
        {

            case EnemyStatus.ENEMY_TYPE.Slime1:
                setHp /= 2;
                Status.damgeAddPar = 0.0f;
                // Random.Range(0, 10) yields 0 to 9, so this gold drop has a 1 in 10 chance.
                if (Random.Range(0, 10) == 0)
                {
                    gold = Random.Range(5, 20);
                }

                attackPar = 5;
                weaponStatus = new EnemyWeaponStatus(1f, 10);
                break;
            case EnemyStatus.ENEMY_TYPE.Slime2:
                setHp = (int)(setHp * 0.8f);
                Status.damgeAddPar = 0.4f;
                if (Random.Range(0, 8) == 0)
                {
                    gold = Random.Range(15, 35);
                }
                attackPar = 10;
                weaponStatus = new EnemyWeaponStatus(1.5f, 8);
                break;
            case EnemyStatus.ENEMY_TYPE.Slime3:
                setHp = (int)((float)setHp * 12);
                Status.damgeAddPar = 10.5f;
                if (Random.Range(0, 8) == 0)
                {
                    gold = Random.Range(15, 35);
                }
                attackPar = 10;
                weaponStatus = new EnemyWeaponStatus(1.5f, 8);
                break;
            case EnemyStatus.ENEMY_TYPE.GoldSlime:
                setHp = (int)(setHp * 0.1f);
                Status.damgeAddPar = -0.5f;
                gold = Random.Range(100, 500);
                kirakira.SetActive(true);
                attackPar = 10;
                weaponStatus = new EnemyWeaponStatus(1.5f, 8);
                break;
            //ここからゴースト
            case EnemyStatus.ENEMY_TYPE.Ghost1:
                setHp = (int)(setHp * 2f);
                Status.damgeAddPar = 1.5f;
                if (Random.Range(0, 8) == 0)
                {
                    gold = Random.Range(25, 45);
                }
                attackPar = 15;
                weaponStatus = new EnemyWeaponStatus(1.6f, 5);
                break;
            case EnemyStatus.ENEMY_TYPE.Ghost2:
                setHp = (int)(setHp * 2.5f);
                Status.damgeAddPar = 1.7f;
                if (Random.Range(0, 8) == 0)
                {
                    gold = Random.Range(25, 55);
                }
                attackPar = 15;
                weaponStatus = new EnemyWeaponStatus(1.8f, 4);
                break;
            case EnemyStatus.ENEMY_TYPE.Ghost3:
                setHp = (int)((float)setHp * 3);
                Status.damgeAddPar = 2f;
                if (Random.Range(0, 8) == 0)
                {
                    gold = Random.Range(35, 55);
                }
                attackPar = 15;
                weaponStatus = new EnemyWeaponStatus(2f, 3);
                break;
            case EnemyStatus.ENEMY_TYPE.Skal:
                setHp = (int)(setHp * 4f);
                Status.damgeAddPar = 2.5f;
                if (Random.Range(0, 8) == 0)
                {
                    gold = Random.Range(35, 66);
                }
                attackPar = 15;
                weaponStatus = new EnemyWeaponStatus(2.4f, 3);
                break;
            case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
                // Treasure enemies never attack: isTreasure forces attackFlag to false further down.
                // Their size is doubled, and their HP computed here is overwritten by the fixed
                // values after the stage adjustment.
                gold = Random.Range(150, 280);
                attackPar = 0;
                Status.damgeAddPar = -1f;
                weaponStatus = new EnemyWeaponStatus(0, 0);
                size = 2f;
                _animeBase.GetAnimeObject().transform.localPosition =
                    new Vector3(
                        0, -8, 0);
                isTreasure = true;
                break;
            case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
                gold = Random.Range(300, 550);
                attackPar = 0;
                weaponStatus = new EnemyWeaponStatus(0, 0);
                Status.damgeAddPar = -1f;
                size = 2f;
                _animeBase.GetAnimeObject().transform.localPosition =
                    new Vector3(
                        0, -8, 0);
                isTreasure = true;
                break;
            case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
                gold = Random.Range(600, 1000);
                cristal = Random.Range(1, 3);
                attackPar = 0;
                weaponStatus = new EnemyWeaponStatus(0, 0);
                Status.damgeAddPar = -1f;
                size = 2f;
                _animeBase.GetAnimeObject().transform.localPosition =
                    new Vector3(
                        0, -8, 0);
                isTreasure = true;
                break;

            //ここから湿地の私と芋虫

            case EnemyStatus.ENEMY_TYPE.Snake:
                // From here down, attackPar stays 0, but the later check still passes when the
                // roll is 0, which gives these types a 1 in 100 attack chance.
                setHp = (int)(setHp * 3f);
                Status.damgeAddPar = 2f;
                gold = Random.Range(40, 60);
                weaponStatus = new EnemyWeaponStatus(4f, 3);
                break;
            case EnemyStatus.ENEMY_TYPE.PoisonMushroom:
                setHp = (int)(setHp * 3.3f);
                Status.damgeAddPar = 2.1f;
                gold = Random.Range(50, 70);
                weaponStatus = new EnemyWeaponStatus(4.5f, 3);
                break;

            //ここから荒野
            case EnemyStatus.ENEMY_TYPE.Moai:
                setHp = (int)(setHp * 3.6f);
                Status.damgeAddPar = 2.2f;
                gold = Random.Range(50, 80);
                weaponStatus = new EnemyWeaponStatus(5f, 3);
                break;

            case EnemyStatus.ENEMY_TYPE.Golem:
                setHp = (int)(setHp * 3.9f);
                Status.damgeAddPar = 2.3f;
                gold = Random.Range(50, 100);
                weaponStatus = new EnemyWeaponStatus(5.5f, 3);
                break;

            //ここから海
            case EnemyStatus.ENEMY_TYPE.Squid:
                setHp = (int)(setHp * 4.2f);
                Status.damgeAddPar = 2.4f;
                gold = Random.Range(55, 110);
                weaponStatus = new EnemyWeaponStatus(6f, 3);
                break;

            case EnemyStatus.ENEMY_TYPE.Shark:
                setHp = (int)(setHp * 4.5f);
                Status.damgeAddPar = 2.5f;
                gold = Random.Range(60, 130);
                weaponStatus = new EnemyWeaponStatus(6.5f, 3);
                break;

            case EnemyStatus.ENEMY_TYPE.Mandragora:
                setHp = (int)(setHp * 4.8f);
                Status.damgeAddPar = 2.6f;
                gold = Random.Range(65, 150);
                weaponStatus = new EnemyWeaponStatus(7f, 2);
                break;

            //ここから森
            case EnemyStatus.ENEMY_TYPE.DeadTree:
                setHp = (int)(setHp * 5.1f);
                Status.damgeAddPar = 2.7f;
                gold = Random.Range(75, 200);
                weaponStatus = new EnemyWeaponStatus(7.5f, 2);
                break;

            case EnemyStatus.ENEMY_TYPE.Gargoyle:
                setHp = (int)(setHp * 5.4f);
                Status.damgeAddPar = 2.8f;
                gold = Random.Range(100,230);
                weaponStatus = new EnemyWeaponStatus(8f, 2);
                break;

            case EnemyStatus.ENEMY_TYPE.Chimera:
                setHp = (int)(setHp * 5.7f);
                Status.damgeAddPar = 2.9f;
                gold = Random.Range(300, 500);
                weaponStatus = new EnemyWeaponStatus(9f, 1);
                break;
            case EnemyStatus.ENEMY_TYPE.Lich:
                setHp = (int)(setHp * 6f);
                Status.damgeAddPar = 3f;
                gold = Random.Range(500, 1000);
                weaponStatus = new EnemyWeaponStatus(10.5f, 1);
                break;
            // Types not listed keep the unscaled base life, no gold and attackPar 0.
            default:
                weaponStatus = new EnemyWeaponStatus(1f, 5);
                break;
        }


        // strong scales HP and gold alike. For example, strong 1.5 turns 2000 HP into 3000 and 40
        // gold into 60.
        setHp = (int)(setHp * strong);

        gold = (int)(gold*strong);


        if (level >= 1)
        {
            // Integer bonus of level percent: 200 gold at level 30 becomes 200 + 6000 / 100 = 260.
            gold += gold * level / 100;
        }

        // Size applies to x and y only. Treasure types force it to 2 regardless of the argument,
        // and deadScale later scales from this size.
        this.transform.localScale = new Vector3(size, size, 1);
        Status.size = size;

        StageDataBase stageData = StageDataBaseManager.getInstance().getNowSelStage();

        // Stage adjustment comes after type and strength scaling, so it acts on the already scaled
        // value.
        setHp = EnemyManager.AddLifeStageVal(stageData, setHp);

        // Runs after the stage adjustment, so treasure HP always ends at 5, 10 or 15 whatever the
        // level or strength.
        switch(type)
        {
            case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
                setHp = 5;
                break;
            case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
                setHp = 10;
                break;
            case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
                setHp = 15;
                break;
        }

        // The animation is chosen 0.01 s later, after Status.typeEnemy and the rest of this setup
        // are in place.
        Invoke("animeGO", 0.01f);

        // Gold, crystals and max HP must be stored before enemyInit, which builds the new damage
        // manager around Status.
        SetGold(gold);
        Status.Cristal = cristal;
        Status.SettingMaxHp(setHp);
        enemyInit();

        // Random.Range(0, 100) gives 0 to 99 and the test is <=, so attackPar 5 passes on 6 values
        // out of 100, a 6% chance. NORMAL_BOSS always attacks, and treasures never do.
        bool attackFlag = false;
        if (condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS)
        {
            attackFlag = true;
            attackTime = Random.Range(4f, 6f);
        }
        else if (Random.Range(0, 100) <= attackPar) attackFlag = true;
        if (isTreasure)attackFlag = false;

        EnemyAttack.StartEnemyAttack(attackFlag, attackTime, weaponStatus);

        // Applied after StartEnemyAttack, so the level boost is added on top of the weapon status
        // just installed.
        EnemyAttack.PowerAddToLevel(level);
    }

    /// <summary>
    /// Unlike CreateData, this sets HP directly, with no type, strength or stage scaling.
    /// </summary>
    public void SetMaxHP(long num)
    {
        Status.SettingMaxHp(num);
    }

    public void SetGold(long gold)
    {
        Status.gold = gold;
    }


    /// <summary>
    /// Runs through Invoke from CreateData, so it uses whatever type Status holds when it fires.
    /// </summary>
    void animeGO()
    {
        _animeBase.setNowAnime(Status.typeEnemy);
    }

    //全エネミーの状態毎の色を自動で戻すための関数
    void colorUpdate()
    {
        // Updates the animation every frame first. Then either the hit flash runs, or the tint
        // drifts back to white and the bad-status tint is reapplied.
        if (_animeBase == null)
            return;
        _animeBase.UpdateMove();
        if (FlashFlag)
        {
            flashMove();
        }
        else
        {
            Color col = _animeBase.getColor();
            // Fades only while all three channels are off 1, at 2 per second, so a channel at 0.5
            // returns to 1 in 0.25 s. Once any channel reads 1, the other branch runs.
            if (col.r != 1f && col.g != 1f && col.b != 1f)
            {
                if (col.r < 1f)
                {
                    col.r += Time.deltaTime * 2f;
                    if (col.r >= 1f)
                    {
                        col.r = 1f;
                    }
                }
                if (col.g < 1f)
                {
                    col.g += Time.deltaTime * 2f;
                    if (col.g >= 1f)
                    {
                        col.g = 1f;
                    }
                }
                if (col.b < 1f)
                {
                    col.b += Time.deltaTime * 2f;
                    if (col.b >= 1f)
                    {
                        col.b = 1f;
                    }
                }
            }
            else
            {
				// About once a second, the tint is replaced by the current bad-status color, which
				// is white when no condition is active.
				colorUpdateCheckTimer += Time.deltaTime;
				if (colorUpdateCheckTimer >= 1f)
				{
					colorUpdateCheckTimer = 0f;
					col = BadStatusColor();
				}
            }
            _animeBase.setColor(col);
        }
    }

    /// <summary>
    /// Only one tint can show. Stun wins over attack-down, which wins over defense-down, and white
    /// is returned when none is active.
    /// </summary>
    protected Color BadStatusColor()
    {
        Color col = new Color(1, 1, 1);
        if (EnemyBadStatusManager.isStan)
        {
            col = new Color(0.6f, 0.6f, 0.6f);
        }
        else if (EnemyBadStatusManager.isAtkDown)
        {
            col = GameConst.FROST_DAMAGE_COLOR;
        }
        else if (EnemyBadStatusManager.isDefDown)
        {
            col = GameConst.EARTH_DAMAGE_COLOR;
        }

        return col;
    }

    public void SetEnemyManager(EnemyManager mgr)
    {
        enemyManager = mgr;
    }

    public int getId()
    {
        return Status.sort_id;
    }

    public void setId(int id)
    {
        Status.sort_id = id;
    }

    public void setName(string name)
    {
        Status.name = name;
    }

    public string getName()
    {
        return Status.name;
    }

    public void Hold(Vector3 point, Vector3 RandomPoint, float speed)
    {
        // Dead enemies ignore holds, and bosses of either boss condition are never moved by one.
        if (Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD) return;

        if (Status.condition != EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS && Status.condition != EnemyStatus.ENEMY_CONDITION.BOSS)
        {
            // Each axis is offset by Library.getRandomFloat, called with the RandomPoint component
            // and its negation, before holdInit clamps x and starts the hold.
            point.x = point.x + Library.getRandomFloat(RandomPoint.x, -RandomPoint.x);
            point.y = point.y + Library.getRandomFloat(RandomPoint.y, -RandomPoint.y);
            holdInit(point, speed);
        }
    }

    //メソッド名は、ブロー。しかし、内容的には「ノックバック」みたいな事をする。
    //元のキー名から変更する場合、実行しているStageManagerの名前も修正する事。
    public void Blow(Vector3 point, Vector3 RandomPoint)
    {
        // Shifts the enemy at once, with no tween. The offset is point plus a random amount from 0
        // to RandomPoint on each axis, added to the current local position. Dead enemies and
        // bosses stay put.
        if (Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD) return;

        //ボスは、ノックバックしないので、何もしない。
        if (Status.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS || Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS)
        {
            return;
        }

        Vector3 blowpos = transform.localPosition;

        blowpos.x = blowpos.x + (point.x + Random.Range(0, RandomPoint.x));
        blowpos.y = blowpos.y + (point.y + Random.Range(0, RandomPoint.y));

        this.transform.localPosition = blowpos;
    }

    public EnemyStatus.ENEMY_CONDITION GetCondition()
    {
        return Status.condition;
    }

    public virtual void damgeHit()
    {
    }

    public void setTargetWeak(bool flag)
    {
        targetWeak = flag;
    }
    public virtual void dead()
    {
        // The DEAD state check makes repeated calls harmless. nowStatus becomes DEAD at once,
        // while nowDead is set later by Godead or by the boss branch.
        if(Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD)return;


        // The child named EnemyTarget is moved under EnemyManager and hidden, so it leaves this
        // enemy's hierarchy before the death animation and erase.
        Transform target = transform.Find("EnemyTarget");
        if(target != null)
        {
            target.parent = EnemyManager.getInstance().transform;
            target.gameObject.SetActive(false);
        }

        Status.nowStatus = EnemyStatus.NOW_STATUS.DEAD;

        // A boss skips the death animation: it is erased at once, with the boss check and
        // explosion effect, before the DeadHit hook runs.
        if (Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS)
        {
            setErase();
            DeadHit();
            Status.nowDead = true;
        }
        else
        {
            if (ShadowObj != null)
            {
                ShadowObj.deadShadow();
            }
            Godead();
        }

        // The manager is told about every death, boss or not, after this object's own handling.
        EnemyManager.getInstance().DeadEnemy();
    }

    /// <summary>
    /// Seconds since the bad-status tint was last reapplied in colorUpdate; it wraps at 1.
    /// </summary>
    private float colorUpdateCheckTimer = 0f;
    /// <summary>
    /// Flash state: flashTimer rises and falls between 0 and 0.5, flashMainusFlag marks the falling
    /// half, and flashNum counts finished pulses.
    /// </summary>
    private float flashTimer = 0f;
    private bool flashMainusFlag = false;
    [System.NonSerialized]
    public bool FlashFlag = false;
    private int flashNum = 0;
    /// <summary>
    /// Units per second for groundMove and TreasureMove. Only groundInit assigns it.
    /// </summary>
    private float speed;
    private float move_pointX;
    private float move_pointY;
    /// <summary>
    /// Seconds left before a ground enemy stops hiding; groundInit sets it to 1.
    /// </summary>
    private float groundMoveTimer = 0f;
    /// <summary>
    /// TreasureInit sets it to 0, so TreasureMove starts descending corrections on its first frame.
    /// </summary>
    private float treasureTimer = 0f;


    public EnemyStatus.DEAD_TYPE getDeadType()
    {
        return Status.DeadType;
    }

    /// <summary>
    /// Per-frame hook for subclasses; it runs before color and state handling.
    /// </summary>
    public virtual void Move()
    {
    }

    void Godead()
    {
        // nowDead guards the body so the count, the timer call and the death animation happen once
        // per death.
        if (Status.nowDead) return;

        Status.nowDead = true;

		EnemyManager_Count.main.CountDel();

        EnemyManager.getInstance().DelCrateTimer();

        float targetY = 0f;
        float targetX = 0f;

        EnemyStatus.DEAD_TYPE deadType = getDeadType();

        iTween.Stop(gameObject);
        // Defaults to 1, which deadScale treats as no scaling. Only the fling branches below
        // change it.
        Status.deadScaleVal = 1f;

        switch (deadType)
        {
            case EnemyStatus.DEAD_TYPE.UPPER:
            case EnemyStatus.DEAD_TYPE.UNDER:
            case EnemyStatus.DEAD_TYPE.STRAIGHT:
            case EnemyStatus.DEAD_TYPE.STRAIGHT_L:
            case EnemyStatus.DEAD_TYPE.RANDOM:
                // Each fling type picks an end point relative to the current x, plus a target
                // scale for deadScale. UNDER keeps scale 1.
                if (deadType == EnemyStatus.DEAD_TYPE.UPPER)
                {
                    // Each range sends the body along its own direction off the field.
                    targetY = Random.Range(1315f, 2715f);
                    targetX = gameObject.transform.localPosition.x + Random.Range(600, 1300);
                    Status.deadScaleVal = Random.Range(0.5f, 1.5f);
                }
                else if (deadType == EnemyStatus.DEAD_TYPE.UNDER)
                {
                    targetY = Random.Range(-385f, -2735f);
                    targetX = gameObject.transform.localPosition.x + Random.Range(-200, 300);
                }
                else if (deadType == EnemyStatus.DEAD_TYPE.STRAIGHT)
                {
                    targetY = Random.Range(465f, 565f);
                    targetX = gameObject.transform.localPosition.x + Random.Range(1500, 2800);
                    Status.deadScaleVal = Random.Range(0.5f, 1.5f);
                }
                else if (deadType == EnemyStatus.DEAD_TYPE.STRAIGHT_L)
                {
                    targetY = Random.Range(465f, 565f);
                    targetX = gameObject.transform.localPosition.x - Random.Range(1500, 2800);
                    Status.deadScaleVal = Random.Range(0.5f, 1.5f);
                }
                else if(deadType == EnemyStatus.DEAD_TYPE.RANDOM)
                {
                    targetY = Random.Range(-1985f, 3015f);
                    targetX = gameObject.transform.localPosition.x + Random.Range(-2500, 2500);

                    if(Random.Range(0,2) == 0)
                    {
                        Status.deadScaleVal =Random.Range(0.2f,1f);
                    }
                    else
                    {
                        Status.deadScaleVal = Random.Range(1f, 2f);
                    }
                }

                iTween.Stop(gameObject);
                // The body flies linearly for 2.5 s while spinning four full turns in 2.2 s.
                // Erasing starts after a random 1 to 2 s, so the blink-out begins mid-flight.
                iTween.MoveTo(this.gameObject, iTween.Hash("x", targetX, "y", targetY, "time", 2.5f, "easetype", iTween.EaseType.linear, "islocal", true));
                iTween.RotateTo(this.gameObject, iTween.Hash("z", 1440, "time", 2.2f, "easetype", iTween.EaseType.linear));
                Invoke("gotoEraseMove", Random.Range(1f, 2f));
                break;
            // These three types hand off to coroutines that erase the enemy themselves, so no
            // delayed erase is scheduled here.
            case EnemyStatus.DEAD_TYPE.BOUND:
                BoundStart();
                return;
            case EnemyStatus.DEAD_TYPE.COLD:
                ColdStart();
                return;
            case EnemyStatus.DEAD_TYPE.HOT:
                HotStart();
                return;
        }
    }



    /// <summary>
    /// Called every frame while DEAD. For UPPER and STRAIGHT deaths it keeps the shadow at its
    /// starting height as the body flies away.
    /// </summary>
    void deadShadowMove()
    {
        EnemyStatus.DEAD_TYPE deadType = getDeadType();
        switch(deadType)
        {
            case EnemyStatus.DEAD_TYPE.UPPER:
            case EnemyStatus.DEAD_TYPE.STRAIGHT:
                if (ShadowObj != null)
                {
                    ShadowObj.setHeight(ShadowObj.getFirstY());
                }
                break;
        }
    }

    /// <summary>
    /// In battle and boss scenes the enemy blinks out through EraseMove; in any other scene it is
    /// hidden at once.
    /// </summary>
    void gotoEraseMove()
    {
        if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE ||
                     GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE)
        {
            StartCoroutine(EraseMove());
        }
        else
        {
            setErase();
        }
    }

    public void setErase()
    {
        // Creates Status if it is missing, so this can run on an object that never went through
        // CreateData.
        if(Status == null)Status = new EnemyStatus();
        gameObject.SetActive(false);

        // A boss erase triggers the boss-death check and an explosion effect at its world
        // position. Other enemies just hide their shadow.
        if (Status != null && Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS)
        {
            BossManager.getInstance().checkBossdead();
            EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Bom);
            ef.transform.position = this.transform.position;
        }
        else
        {
            if (ShadowObj != null)
            {
                ShadowObj.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Called every frame while DEAD. It eases the uniform scale toward deadScaleVal, growing at
    /// deadScaleVal per second and shrinking at 0.5 per second, and it pushes z to -5 when growing
    /// and to 5 when shrinking.
    /// </summary>
    void deadScale()
    {
        Vector3 scale = transform.localScale;
        Vector3 position = transform.localPosition;
        if (!Status.nowDead)
        {
            return;
        }
        if (Status.deadScaleVal == 1.0f)
        {
            return;
        }
        // A mirrored, negative x scale is made positive first, so the body is never flipped from
        // here on.
        if (scale.x < 0)
        {
            scale.x *= -1;
        }
        if (Status.deadScaleVal > scale.x)
        {
            // Example: from scale 1 to a target of 1.5, the step is 1.5 per second, so the target
            // is reached in about 0.33 s and then clamped.
            float val = Time.deltaTime * Status.deadScaleVal;
            scale.x += val;
            if (Status.deadScaleVal <= scale.x)
            {
                scale.x = Status.deadScaleVal;
            }
            position.z = -5f;
        }
        else if (Status.deadScaleVal < scale.x)
        {
            // Example: from scale 2 (a treasure) down to 0.5, the step is 0.5 per second, so the
            // shrink takes about 3 s.
            float val = (Time.deltaTime / 2f);
            scale.x -= val;
            if (Status.deadScaleVal >= scale.x)
            {
                scale.x = Status.deadScaleVal;
            }
            position.z = 5f;
        }

        this.transform.localScale = new Vector3(scale.x, scale.x, 1.0f);
        this.transform.localPosition = position;
    }

    void BoundStart()
    {
        StartCoroutine(BoundMove());
    }

    public IEnumerator BoundMove()
    {

        // Reshapes the editor path named BoundMove into bounces that shrink as they go, then
        // erases the enemy after the 1 s move.
        Vector3[] paths = iTweenPath.GetPath("BoundMove");

        int rendam = Random.Range(50, 100);
        int rendam2 = Random.Range(20, -20);
        int x = 0;
        for (int i = 0; i < paths.Length; i++)
        {
            // The x offset grows by rendam/(i+1) per point. With rendam 60 the points shift by 60,
            // 90, 110 and 125, and y shifts by rendam2/(i+1) with integer division.
            x += rendam / (i + 1);
            paths[i].x+=(this.transform.localPosition.x+x);
            paths[i].y+=(this.transform.localPosition.y+rendam2/(i+1));
            paths[i].z = this.transform.localPosition.z;
        }

        iTween.MoveTo
                (
                 this.gameObject,
                 iTween.Hash(
                             "path", paths,
                             "time", 1f,
                             "islocal", true,
                             "easetype", iTween.EaseType.linear
                             )
                 );
        // Waits for the 1 s path to finish before blinking out.
        yield return new WaitForSeconds(1f);

        StartCoroutine(EraseMove());
    }

    public IEnumerator EraseMove()
    {
        // Stops any flight tween, then toggles alpha between 0 and 1 every 0.1 s six times, about
        // 0.6 s. It restores an opaque white color before hiding the object.
        iTween.Stop(this.gameObject);

        for (int i = 0; i < 6; i++)
        {
            Color params_col = _animeBase.getColor();
            float k;
            if (params_col.a <= 0)
            {
                k = 1.0f;
            }
            else
            {
                k = 0.0f;
            }
            Color col = new Color(1.0f, 1.0f, 1.0f, k);
            _animeBase.setColor(col);
            yield return new WaitForSeconds(0.1f);
        }

        Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        _animeBase.setColor(color);
        setErase();
    }

    void ColdStart()
    {
        StartCoroutine(ColdMove());
    }

    public IEnumerator ColdMove()
    {
        // The freeze effect spawns at the enemy's local position, then the body stays solid blue
        // for 0.5 s and fades through alpha 1, 0.8, 0.6, 0.4 and 0.2 at 0.1 s steps before it is
        // hidden.
        EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Freeze);
        ef.transform.localPosition = this.transform.localPosition;

        _animeBase.setColor(new Color(0f, 0f, 1.0f, 1f));
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < 5; i++)
        {
            _animeBase.setColor(new Color(0.0f, 0.0f, 1.0f, 1.0f - (i * 0.2f)));
            yield return new WaitForSeconds(0.1f);
        }
        setErase();
    }

    void HotStart()
    {
        StartCoroutine(HotMove());
    }

    public IEnumerator HotMove()
    {
        // Same timing as ColdMove, with a gray tint and the fire effect: 0.5 s solid, then five
        // 0.1 s fade steps, then erase.
        _animeBase.setColor(new Color(0.3f, 0.3f, 0.3f, 1f));
        EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.FireDead);
        ef.transform.localPosition = this.transform.localPosition;

        // The gray burn tint is what shows during the 0.5 s wait.
        _animeBase.setColor(new Color(0.3f, 0.3f, 0.3f, 1f));
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < 5; i++)
        {
            _animeBase.setColor(new Color(0.3f, 0.3f, 0.3f, 1f - (i * 0.2f)));
            yield return new WaitForSeconds(0.1f);
        }
        setErase();
    }

    void gohostInit()
    {
        // Ghosts start fully transparent at a random point in the upper area. z is y/100, so y 200
        // gives depth 2.
        _animeBase.setColor(new Color(1, 1, 1, 0));
        float y = Random.Range(170f, 280f);
        this.transform.localPosition = new Vector3(Random.Range(-145, 200), y, y / 100);
        gohostScene = 0;
        // The movement target is the spawn point itself, so groundMove moves a ghost only after it
        // is pushed more than 20 units away.
        move_pointX = this.transform.localPosition.x;
        move_pointY = this.transform.localPosition.y;
        Status.IsHiding = false;

        if (ShadowObj != null)
        {
            ShadowObj.gameObject.SetActive(false);
        }
    }

    void gohostMove()
    {
        // Ghosts are never hiding. Phase 0 raises alpha by 1 per second, so the fade-in takes
        // about 1 s, and then phase 1 uses ground movement.
        Status.IsHiding = false;
        switch (gohostScene)
        {
            case 0:
                float alpha = _animeBase.getColor().a;
                alpha += Time.deltaTime;

                if (alpha >= 1f)
                {
                    gohostScene++;
                    alpha = 1f;
                }

                _animeBase.setColor(new Color(1, 1, 1, alpha));
                break;
            case 1:
                groundMove();
                break;
        }
    }

    public void holdInit(Vector3 point, float speed)
    {
        // Clamps only x to ±320 and switches to HOLD with a 0.5 s timer. Running tweens are
        // stopped so they do not fight the hold movement.
        holdSpeedTimer = speed;
        if (point.x >= 320)
        {
            point.x = 320;
        }
        else if (point.x <= -320)
        {
            point.x = -320;
        }

        Status.nowStatus = EnemyStatus.NOW_STATUS.HOLD;

        holdPoint = point;
        holdTimer = 0.5f;

        iTween.Stop(this.gameObject);
    }

    public void holdMove()
    {
        // Every HOLD frame tweens toward holdPoint. Once the 0.5 s timer runs out, a living enemy
        // (HP at least 1) returns to damage handling and one with no HP dies.
        holdTimer -= Time.deltaTime;

        if (holdTimer <= 0f)
        {
            if (Status.hp >= 1)
            {
                EnemyDamageManager.DamageHitCountSetting();
            }
            else
            {
                dead();
            }
        }

        // MoveUpdate is called every frame with holdSpeedTimer as its time, which gives a smooth
        // pull toward the point.
        iTween.MoveUpdate(this.gameObject, iTween.Hash("x", holdPoint.x, "y", holdPoint.y, "time", holdSpeedTimer, "easetype", iTween.EaseType.linear, "islocal", true));
    }

    public bool getDead()
    {
        // Reads nowDead, which is set later than the DEAD state, once Godead or the boss branch of
        // dead has run.
        return Status.nowDead;
    }

    public bool EnemyOutSide()
    {
        // Uses world x against ±320, while holdInit clamps local x to the same bounds.
        Vector3 pos = this.transform.position;
        if (pos.x >= 320) return true;
        if (this.transform.position.x <= -320) return true;
        return false;
    }

    void enemyInit()
    {
        // Resets a reused enemy: it clears death, makes the sprite opaque white, stops tweens and
        // zeroes the rotations left by a death spin. It then creates fresh damage and bad-status
        // managers bound to the current Status.
        Status.nowDead = false;
        _animeBase.setColor(new Color(1, 1, 1, 1));

        iTween.Stop(gameObject);
        iTween.Stop(_animeBase.GetAnimeObject());
        transform.eulerAngles = new Vector3(0, 0, 0);
        _animeBase.GetAnimeObject().transform.eulerAngles = new Vector3(0, 0, 0);
        if (ShadowObj != null)
        {
            ShadowObj.transform.eulerAngles = new Vector3(0, 0, 0);
        }

        EnemyDamageManager = new EnemyMove_Damage(this, Status, _animeBase);
        EnemyBadStatusManager = new EnemyBadStatus(this, _stanStar);

        switch (Status.typeEnemy)
        {
            //ゴースト
            case EnemyStatus.ENEMY_TYPE.Ghost1:
            case EnemyStatus.ENEMY_TYPE.Ghost2:
            case EnemyStatus.ENEMY_TYPE.Ghost3:
                gohostInit();
                break;
            case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
            case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
            case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
                TreasureInit();
                break;
            //全てそれ以外はこちら

            case EnemyStatus.ENEMY_TYPE.GoldSlime:
            // GoldSlime is listed only for clarity; it follows the same ground movement as every
            // unlisted type.
            default:
                groundInit();
                break;
        }

    }

    //敵を自由にセットしたい場合
    public void setType(EnemyStatus.ENEMY_TYPE type)
    {
        Status.typeEnemy = type;
    }

    void enemyMoveUpdate()
    {
        // Per-frame dispatch on nowStatus. Only NORMAL moves by type and can attack, and attacks
        // advance only while the battle timer is running, with the stun flag passed in.
        switch (Status.nowStatus)
        {
            case EnemyStatus.NOW_STATUS.NORMAL:
                normalMove();
                switch (Status.typeEnemy)
                {
                    case EnemyStatus.ENEMY_TYPE.Ghost1:
                    case EnemyStatus.ENEMY_TYPE.Ghost2:
                    case EnemyStatus.ENEMY_TYPE.Ghost3:
                        gohostMove();
                        break;
                    case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
                    case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
                    case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
                        TreasureMove();
                        break;
                    case EnemyStatus.ENEMY_TYPE.GoldSlime:
                    default:
                        groundMove();
                        break;
                }

                if(GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer())
                   EnemyAttack.UpdateAttackMove(this,EnemyBadStatusManager.isStan);
                break;
            case EnemyStatus.NOW_STATUS.DAMAGE:
                EnemyDamageManager.DamageMove();
                break;

            case EnemyStatus.NOW_STATUS.DEAD:
                // The shadow and scale handling keep running after the body is erased, until the
                // state changes.
                deadShadowMove();
                deadScale();
                break;
            case EnemyStatus.NOW_STATUS.HOLD:
                holdMove();
                break;
        }
    }

    public EnemyStatus getStatus()
    {
        return Status;
    }

    protected virtual void normalMove()
    {
        // Clears any rotation on the animation object and shadow every normal frame. Subclasses
        // can override this.
        _animeBase.GetAnimeObject().transform.eulerAngles = new Vector3(0, 0, 0);
        if (ShadowObj != null)
        {
            ShadowObj.transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }

    void flashMove()
    {
        // Each pulse rises to 0.5 and back at 4 per second, about 0.25 s. After 6 pulses, about
        // 1.5 s, FlashFlag is cleared.
        if (!flashMainusFlag)
        {
            flashTimer += Time.deltaTime * 4f;
            if (flashTimer >= 0.5f)
            {
                flashMainusFlag = true;
                flashTimer = 0.5f;
            }
        }
        else
        {
            flashTimer -= Time.deltaTime * 4f;
            if (flashTimer <= 0f)
            {
                flashMainusFlag = false;
                flashNum++;
                flashTimer = 0f;
                if (flashNum >= 6)
                {
                    FlashFlag = false;
                    flashNum = 0;
                }
            }
        }

        Color col = _animeBase.getColor();
        // RGB is set to 1 - flashTimer and alpha is left alone, so the sprite dims to half
        // brightness at each peak.
        col.b = 1f - flashTimer;
        col.r = 1f - flashTimer;
        col.g = 1f - flashTimer;
        _animeBase.setColor(col);
    }

    public void ShadowDestroy()
    {
        if (ShadowObj != null)
            Destroy(ShadowObj.gameObject);
    }

    void groundInit()
    {
        // Ground enemies spawn off to the right (x 450 to 499) and head for a random x of -50 to
        // 199 at 530 to 759 units per second. They stay marked hiding for the first second.
        float y = Random.Range(160f, -160f);
        move_pointY = y;
        this.transform.localPosition = new Vector3(Random.Range(450, 500), y, y / 100);
        speed = Random.Range(530, 760);
        move_pointX = Random.Range(-50, 200);

        Status.IsHiding = true;
        groundMoveTimer = 1f;

        if (ShadowObj != null)
        {
            ShadowObj.initShadow(this.transform, -30f);
        }

    }

    void groundMove()
    {
        // The hiding flag clears once the 1 s timer runs out; the timer then stays negative.
        if (groundMoveTimer >= 0f)
        {
            groundMoveTimer -= Time.deltaTime;
            if (groundMoveTimer <= 0f)
            {
                Status.IsHiding = false;
            }
        }

        Vector3 move = this.transform.localPosition;

        float d = 20f;


        // Each axis moves on its own until the enemy is within 20 units of the target. Example:
        // from x 480 toward 100 at 600 units per second and 60 fps, it moves 10 per frame and
        // stops once x drops below 120.
        if (this.transform.localPosition.x >= move_pointX + d)
        {
            move.x -= Time.deltaTime * speed;
        }
        else if (this.transform.localPosition.x <= move_pointX - d)
        {
            move.x += Time.deltaTime * speed;
        }


        if (this.transform.localPosition.y >= move_pointY + d)
        {
            move.y -= Time.deltaTime * speed;
        }
        else if (this.transform.localPosition.y <= move_pointY - d)
        {
            move.y += Time.deltaTime * speed;
        }



        this.transform.localPosition = move;
    }

    void TreasureInit()
    {
        // Treasures drop from y 800 with a 2 s bouncing tween down to their target y, and they
        // keep depth y/100.
        float y = Random.Range(110f, -160f);
        move_pointY = y;
        this.transform.localPosition = new Vector3(Random.Range(-145, 200), 800, y / 100);
        iTween.MoveTo(this.gameObject, iTween.Hash("y", y, "time", 2f, "islocal", true, "easeType", iTween.EaseType.easeOutBounce));

        if (ShadowObj != null)
        {
            ShadowObj.initShadow(this.transform, -30f);
        }

        treasureTimer = 0f;
        Status.IsHiding = true;
    }

    void TreasureMove()
    {
        // Treasure correction only ever moves down, while the enemy is more than 20 units above
        // its target, at the speed field's current value.
        treasureTimer -= Time.deltaTime;
        if (treasureTimer <= 0f)
        {
            Status.IsHiding = false;

            Vector3 move = this.transform.localPosition;

            float d = 20f;

            if (this.transform.localPosition.y > move_pointY + d)
            {
                move.y -= Time.deltaTime * speed;
            }

            this.transform.localPosition = move;
        }
    }

    /// <summary>
    /// Hook run by dead for bosses right after they are erased; empty here.
    /// </summary>
    public virtual void DeadHit()
    {
    }
}
