/*
 * Sets up a four-point boss that drops in from above. firstMove fills the dialogue list, moves the
 * shadow under BossManager so the fall does not carry it, and hides the shadow and the boss out of
 * view. It then names and orders the points, starts their attacks and starts SlimeMove.
 * InitHitPoint is not overridden, so life and gold keep the base even split.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossSlime : BossObj
{
    [SerializeField]
    GameObject Shadow;

    public BossSlime()
    {
    }

    public override void firstMove()
    {
        SerifuDataList = new List<SerifuData>();
        SerifuDataList.Add(new SerifuData(new[] {
            "嚯嚯嚯　俺正是\n王中王，大王史莱姆" ,
            "切身体会一下史莱姆族的怨恨吧\n嚯嚯嚯　给我去死！"

        }, StageDataBase.STAGE_RANK.BOSS, 1, new Vector3(180f, 215f, 5f)));

        SerifuDataList.Add(new SerifuData(new[] {
            "嚯嚯嚯　\n俺可是会无限复活的"
        }, StageDataBase.STAGE_RANK.RAID, 1, new Vector3(180f, 215f, 5f)));

        SerifuDataList.Add(new SerifuData(new[] {
            "干、干得不错啊你们\n俺就稍微显露一些实力吧！"
        }, StageDataBase.STAGE_RANK.RAID, 10, new Vector3(180f, 215f, 5f)));
        SerifuDataList.Add(new SerifuData(new[] {
            "兮、兮——！\n 别、别再虐待俺啦！"
        }, StageDataBase.STAGE_RANK.RAID, 30, new Vector3(180f, 215f, 5f)));

        //ParentTrans
        Shadow.transform.parent = BossManager.getInstance().transform;
        // The shadow starts at zero scale and grows in SlimeMove.
        Shadow.transform.localPosition = new Vector3(130, -120f, 5);
        Shadow.transform.localScale = new Vector3(0, 0, 0);

        // Starts 2000 up, and SlimeMove drops it to y -100.
        transform.localPosition = new Vector3(130f, 2000, 0f);

        List<EnemyMove> am = getBossAttackPointList();
        am[0].setName("王冠");
        am[0].setId(51);
        am[1].setName("左眼");
        am[1].setId(52);
        am[2].setName("右眼");
        am[2].setId(53);
        am[3].setName("下部");
        am[3].setId(54);

        targetOrderList = new List<int>();
        // Targets the point named last (index 3) first and the crown (index 0) last.
        targetOrderList.Add(3);
        targetOrderList.Add(1);
        targetOrderList.Add(2);
        targetOrderList.Add(0);
        // All four points draw an interval from 13 to 15. Only the first weapon status value
        // differs, from 2 to 5.
        am[0].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(2f, 6));
        am[1].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(3f, 6));
        am[2].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(4f, 6));
        am[3].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(5f, 6));
        StartCoroutine(SlimeMove());

        base.firstMove();

    }

    public IEnumerator SlimeMove()
    {
        yield return new WaitForSeconds(2.5f);
        // After 2.5 s the shadow grows to 2 over 1 s. Then the boss falls in 0.3 s while the
        // shadow grows to 5.
        iTween.ScaleTo(Shadow, iTween.Hash("x", 2, "y", 2, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(gameObject, iTween.Hash("y", -100, "time", 0.3f, "easeType", iTween.EaseType.linear));
        iTween.ScaleTo(Shadow, iTween.Hash("x", 5, "y", 5, "time", 0.3f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        // Squashes the boss to 0.1 height just after landing, then the ground sound and shake
        // play.
        iTween.ScaleTo(gameObject, iTween.Hash("y", 0.1f, "time", 0.1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1.0f, 0.8f);
        ShackManager.getInstance().shake(15.1f);
        yield return new WaitForSeconds(0.5f);
        // Scale and height return to normal over 1 s.
        iTween.ScaleTo(gameObject, iTween.Hash("y", 1f, "time", 1f, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.5f);
        // Once the landing is done the shadow goes back under the boss and follows it again.
        // bossStart comes 5.8 s after the coroutine starts.
        Shadow.transform.parent = gameObject.transform;
        bossStart();
    }
}
