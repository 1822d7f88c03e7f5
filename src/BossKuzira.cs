/*
 * Sets up a boss with three attack points. firstMove fills the dialogue list, names each point,
 * gives it an id and starts its attack, sets the target order, places the boss at the right and
 * starts the entrance coroutine, then calls the base. The base InitHitPoint runs firstMove before
 * this class's InitHitPoint override sets the uneven HP split. FirstBossMove slides the boss in,
 * plays a voice and a shake, and then hands control to bossStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossKuzira : BossObj
{
    [SerializeField]
    GameObject Shadow;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Coa = 0;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Shio = 1;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Hire = 2;
    /// <summary>
    /// Start height, kept during the slide-in. BaseX is the x the slide ends at.
    /// </summary>
    const float BaseY = 15f;
    const float BaseX = 130f;

    /// <summary>BossObjの最初の動き。何秒に何をするか</summary>
    public override void firstMove()
    {

        SerifuDataList = new List<SerifuData>();

        Vector3 point = new Vector3(180, 300, 5);

        // BossSerifuManager shows the entry whose rank and level match the current stage. This
        // BOSS entry at level 1 has two lines, shown one after another.
        SerifuDataList.Add(new SerifuData(new[] {
            "波哎—！小东西们！\n俺是四天王　霍耶朗格" ,
            "就算对付浮游生物\n我也不会手下留情的！波哎—！"

        }, StageDataBase.STAGE_RANK.BOSS, 1, point));

        SerifuDataList.Add(new SerifuData(new[] {
            "波哎—！竟敢小看俺！\n看我碾死你们！"
        }, StageDataBase.STAGE_RANK.RAID, 1, point));

        SerifuDataList.Add(new SerifuData(new[] {
            "波哎—！滥捕鲸鱼可是违法的！\n你们这帮不懂规矩的家伙！"
        }, StageDataBase.STAGE_RANK.RAID, 10, point));
        SerifuDataList.Add(new SerifuData(new[] {
            "俺只是受了魔王的胁迫！\n饶了我吧，快别打啦！"
        }, StageDataBase.STAGE_RANK.RAID, 30, point));


        // This is the AttackPoints list itself, so it needs at least three entries for the indexes
        // below.
        List<EnemyMove> am = getBossAttackPointList();
        am[Coa].setName("鲸鱼头");
        am[Coa].EnemyAttack.StartEnemyAttack(true, Random.Range(25f, 30f), new EnemyWeapon.EnemyWeaponStatus(35f, 0));
        am[Coa].setId(51);
        am[Shio].setName("喷气孔");
        am[Shio].setId(52);
        am[Shio].EnemyAttack.StartEnemyAttack(true, Random.Range(1f, 3f), new EnemyWeapon.EnemyWeaponStatus(3f, 4));
        am[Hire].setName("鱼鳍");
        am[Hire].setId(53);
        am[Hire].EnemyAttack.StartEnemyAttack(true, Random.Range(1f, 3f), new EnemyWeapon.EnemyWeaponStatus(3f, 4));
        // targetRiset marks the first point in this order that still has HP, so Coa is targeted
        // until its HP is gone.
        targetOrderList = new List<int>();
        targetOrderList.Add(Coa);
        targetOrderList.Add(Shio);
        targetOrderList.Add(Hire);
        // The coroutine runs up to its first 0.01 s wait before returning, so the position set
        // next is in place before the MoveTo starts.
        StartCoroutine(FirstBossMove());
        transform.localPosition = new Vector3(650f, BaseY, 100f);

        animeObj.Play("first");
        foreach (EnemyMove em in AttackPoints)
        {
            BossAnimationObj animePart = em as BossAnimationObj;
            animePart.SetAnimation(animeObj);
        }

        // The base firstMove subscribes DeadAnime to OnDead and raises attack power by the level
        // stored in InitHitPoint.
        base.firstMove();

    }

    public override void InitHitPoint(long life, long gold, int level)
    {

        // The base gives every point an even share and runs firstMove. The lines below then
        // replace that HP split. With life 100000: Coa 98000, Shio 1000, Hire 1000.
        base.InitHitPoint(life, gold, level);

        AttackPoints[Coa].SetMaxHP(life * 98 / 100);
        AttackPoints[Shio].SetMaxHP(life / 100);
        AttackPoints[Hire].SetMaxHP(life / 100);

    }

    public IEnumerator FirstBossMove()
    {

       
        yield return new WaitForSeconds(0.01f);
        // FirstBossMove tweens only x, over 1.5 s. The voice and the shake come 1.2 s in, before
        // the slide has finished.
        iTween.MoveTo(gameObject, iTween.Hash("x", BaseX, "time", 1.5f));

        yield return new WaitForSeconds(1.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.kuziraVoice, false, 1.0f, 0.8f);
        ShackManager.getInstance().shake(10f);

        animeObj.Play("first");


        yield return new WaitForSeconds(2.0f);

        // bossStart runs about 3.21 s after the coroutine starts.
        animeObj.Play("normal");

        bossStart();

        yield break;

    }

    /// <summary>攻撃した時の地面演出</summary>
    void EffectCreate(float x, float y)
    {
        // EffectCreate puts a ground effect at the boss's local position offset by (x, y).
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1.0f, 0.8f);
        ShackManager.getInstance().shake(15.1f);


        EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);

        Vector3 s = transform.localPosition;
        s.x += x;
        s.y += y;
        effect.transform.localPosition = s;


    }


}
