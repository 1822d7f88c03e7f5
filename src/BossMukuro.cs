/*
 * Sets up an eight-point boss: a head, a body and six weapons. firstMove fills the dialogue list,
 * names each point, gives it an id and starts its attack, sets a target order that puts the head
 * last, places the boss at the right and starts the intro. InitHitPoint replaces the base even
 * split with fixed percentages once firstMove has run inside the base call. FirstBossMove slides
 * the boss in, plays six gesture sounds and a voice, and then calls bossStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossMukuro : BossObj
{

    //ムクロ

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Head = 0;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Body = 1;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Weapon1 = 2;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Weapon2 = 3;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Weapon3 = 4;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Weapon4 = 5;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Weapon5 = 6;

    /// <summary>それぞれ敵の攻撃ポイント</summary>
    const int Weapon6 = 7;
    /// <summary>
    /// BaseY is the start height. BaseX is the x the slide-in ends at.
    /// </summary>
    const float BaseY = 15f;
    const float BaseX = 50f;

    /// <summary>BossObjの最初の動き。何秒に何をするか</summary>
    public override void firstMove()
    {

        SerifuDataList = new List<SerifuData>();

        Vector3 point = new Vector3(180, 315, 5);

        // Dialogue chosen by matching stage rank and level. BOSS rank at level 1 shows two lines
        // in turn.
        SerifuDataList.Add(new SerifuData(new[] {
            "库卡卡！来得正好，肉肉们！我乃四天王之阿修罗骸" ,
            "让我也把你们变得和我一样\n只剩骨头吧！奇耶耶耶—！"

        }, StageDataBase.STAGE_RANK.BOSS, 1, point));

        SerifuDataList.Add(new SerifuData(new[] {
            "老子是不死之身！\n来吧，都变成骨头吧！"
        }, StageDataBase.STAGE_RANK.RAID, 1, point));

        SerifuDataList.Add(new SerifuData(new[] {
            "越是死，越是会变得更强！\n奇耶耶耶—！"
        }, StageDataBase.STAGE_RANK.RAID, 10, point));
        SerifuDataList.Add(new SerifuData(new[] {
            "老子全身都快骨折啦\n你们别再打下去啦！"
        }, StageDataBase.STAGE_RANK.RAID, 30, point));


        List<EnemyMove> am = getBossAttackPointList();
        am[Head].setName("骷髅头");
        // Head and Body start their attacks with false and a zero status. The six weapons below
        // start theirs with true and shared values.
        am[Head].EnemyAttack.StartEnemyAttack(false, Random.Range(5f, 10f), new EnemyWeapon.EnemyWeaponStatus(0, 0));
        am[Head].setId(51);
        am[Body].setName("骨甲");
        am[Body].setId(52);
        am[Body].EnemyAttack.StartEnemyAttack(false, Random.Range(1f, 6f), new EnemyWeapon.EnemyWeaponStatus(0, 0));


        // Each weapon draws its own value from 8 to 12, so the weapons do not act in step.
        float av = 8f;
        float av2 = 12f;

        float apow = 8f;
        int missPar = 4;
        am[Weapon1].setName("名刀骸");
        am[Weapon1].setId(53);
        am[Weapon1].EnemyAttack.StartEnemyAttack(true, Random.Range(av, av2), new EnemyWeapon.EnemyWeaponStatus(apow, missPar));
        am[Weapon2].setName("名刀骨");
        // All six weapons share id 53.
        am[Weapon2].setId(53);
        am[Weapon2].EnemyAttack.StartEnemyAttack(true, Random.Range(av, av2), new EnemyWeapon.EnemyWeaponStatus(apow, missPar));
        am[Weapon3].setName("名刀骷髅");
        am[Weapon3].setId(53);
        am[Weapon3].EnemyAttack.StartEnemyAttack(true, Random.Range(av, av2), new EnemyWeapon.EnemyWeaponStatus(apow, missPar));
        am[Weapon4].setName("名刀BONE");
        am[Weapon4].setId(53);
        am[Weapon4].EnemyAttack.StartEnemyAttack(true, Random.Range(av, av2), new EnemyWeapon.EnemyWeaponStatus(apow, missPar));
        am[Weapon5].setName("名刀冥域");
        am[Weapon5].setId(53);
        am[Weapon5].EnemyAttack.StartEnemyAttack(true, Random.Range(av, av2), new EnemyWeapon.EnemyWeaponStatus(apow, missPar));
        am[Weapon6].setName("名刀黄泉");
        am[Weapon6].setId(53);
        am[Weapon6].EnemyAttack.StartEnemyAttack(true, Random.Range(av, av2), new EnemyWeapon.EnemyWeaponStatus(apow, missPar));
        // targetRiset marks the first live point in this list: weapons 1 to 3, then Body, then
        // weapons 4 to 6, and Head last.
        targetOrderList = new List<int>();
        targetOrderList.Add(Weapon1);
        targetOrderList.Add(Weapon2);
        targetOrderList.Add(Weapon3);

        targetOrderList.Add(Body);

        targetOrderList.Add(Weapon4);
        targetOrderList.Add(Weapon5);
        targetOrderList.Add(Weapon6);

        targetOrderList.Add(Head);
        // The coroutine runs up to its first wait, so the position set on the next line applies
        // before the slide-in starts.
        StartCoroutine(FirstBossMove());
        transform.localPosition = new Vector3(1000f, BaseY, 100f);

        animeObj.Play("first");
        foreach (EnemyMove em in AttackPoints)
        {
            BossAnimationObj animePart = em as BossAnimationObj;
            animePart.SetAnimation(animeObj);
        }

        // The base subscribes DeadAnime and raises each point's attack power by the stored level.
        base.firstMove();

    }

    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);

        // The shares add up to 100 percent. Life 175000 gives Head 35000, Body 52500, Weapon1 and
        // Weapon2 8750 each, and Weapon3 to Weapon6 17500 each.
        AttackPoints[Head].SetMaxHP(life * 20 / 100);
        AttackPoints[Body].SetMaxHP(life * 30 / 100);
        AttackPoints[Weapon1].SetMaxHP(life * 5 / 100);
        AttackPoints[Weapon2].SetMaxHP(life * 5 / 100);
        AttackPoints[Weapon3].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon4].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon5].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon6].SetMaxHP(life * 10 / 100);
    }

    public IEnumerator FirstBossMove()
    {


        yield return new WaitForSeconds(0.01f);
        // The slide takes 0.5 s. The six gesture sounds then play 0.2 s apart.
        iTween.MoveTo(gameObject, iTween.Hash("x", BaseX, "time", 0.5f));

        animeObj.Play("first");

        yield return new WaitForSeconds(0.5f);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1.0f, 0.8f);

        yield return new WaitForSeconds(0.6f);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.MukuroVoice, true, 1.0f, 0.8f);

        // With the 2.0 s wait below, this gives 2.2 s between the voice and the switch to the
        // normal animation.
        yield return new WaitForSeconds(0.2f);


        yield return new WaitForSeconds(2.0f);

        animeObj.Play("normal");

        // bossStart runs about 4.31 s after the coroutine starts: 0.01 + 0.5 + 1.0 + 0.6 + 0.2 +
        // 2.0.
        bossStart();

    }

    /// <summary>攻撃した時の地面演出</summary>
    void EffectCreate(float x, float y)
    {
        // EffectCreate puts a ground effect at the boss's local position offset by (x, y), with a
        // sound and a shake.
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1.0f, 0.8f);
        ShackManager.getInstance().shake(15.1f);


        EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);

        Vector3 s = transform.localPosition;
        s.x += x;
        s.y += y;
        effect.transform.localPosition = s;


    }

}
