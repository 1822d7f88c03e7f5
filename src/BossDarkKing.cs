/*
 * Sets up a three-part boss. firstMove fills the speech list, then names, numbers and arms each
 * attack point. It also sets the order in which parts are targeted, places the boss far to the
 * right and starts an entrance coroutine that slides it in with repeated flash beats before
 * calling bossStart. InitHitPoint splits the given life across body, right and left parts in a
 * 50/30/20 ratio. Every half second Move hides the flame object paired by index with each part
 * whose hp has reached zero. A defeat raised through BossManager's OnDead plays the dead
 * animation.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BossDarkKing : BossObj
{
	/// <summary>
	/// Indexes into AttackPoints that InitHitPoint relies on, so the parts must appear in this
	/// order.
	/// </summary>
	private const int Body = 0;
	private const int Right = 1;
	private const int Left = 2;

	private float checkTimer;
	/// <summary>
	/// Matched to AttackPoints by index, so Move needs at least as many entries as there are parts
	/// that can reach zero hp.
	/// </summary>
	[SerializeField]
	private List<GameObject> flameObjectList;
	override public void firstMove()
	{
		SerifuDataList = new List<SerifuData>();
		Vector3 inPos = new Vector3(180.0f, 215.0f, 5.0f);
		SerifuDataList.Add(new SerifuData(new string[]
			{
				"你们这群蝼蚁好啊！\n吾乃大魔王德拉莫斯大人",
				"你们竟然特地跑来往火坑里跳\n还真是一群不自量力的蝼蚁呐！",
				"给你们5秒钟时间后悔\n然后就去死吧！"
			}, StageDataBase.STAGE_RANK.BOSS, 1, inPos));

		// Each part's first StartEnemyAttack value is drawn from Random.Range once per fight, for
		// example between 15 and 20 for the body.
		List<EnemyMove> AttackList = getBossAttackPointList();
		AttackList[0].setName("德拉莫斯");
		AttackList[0].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(15.0f, 20.0f), new EnemyWeapon.EnemyWeaponStatus(13.0f, 1));
		AttackList[0].setId(51);
		AttackList[1].setName("冥域邪珠");
		AttackList[1].setId(52);
		AttackList[1].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(6.0f, 8.0f), new EnemyWeapon.EnemyWeaponStatus(13.0f, 1));
		AttackList[2].setName("暗黑法杖");
		AttackList[2].setId(53);
		AttackList[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(10.0f, 15.0f), new EnemyWeapon.EnemyWeaponStatus(20.0f, 2));

		// Part indexes in the order 2, 1, 0: the left part comes first and the body last.
		targetOrderList = new List<int>();
		targetOrderList.Add(2);
		targetOrderList.Add(1);
		targetOrderList.Add(0);
		// The coroutine's first step waits 0.01 s, so the slide it starts begins from the x of
		// 1000 set on the next line.
		StartCoroutine(FirstBossMove());
		transform.localPosition = new Vector3(1000.0f, -100.0f, 100.0f);

		animeObj.Play("first");
		// Every entry in AttackPoints must be a BossAnimationObj, because the as-cast yields null
		// for any other type and the next call would then fail.
		foreach (EnemyMove data in AttackPoints)
		{
			BossAnimationObj point = data as BossAnimationObj;
			point.SetAnimation(animeObj);
		}
		BossManager.getInstance().OnDead += DeadAnime;
		base.firstMove();

	}

	public override void Move()
	{
		base.Move();
		// Limits the hp scan to once per 0.5 s of frame time; resetting to zero drops any
		// overshoot.
		checkTimer += Time.deltaTime;
		if (checkTimer >= 0.5f)
		{
			checkTimer = 0.0f;
			for (int i = 0; i < AttackPoints.Count; i++)
			{
				EnemyMove point = AttackPoints[i];
				if (point.getStatus().hp <= 0)
				{
					flameObjectList[i].gameObject.SetActive(false);
				}

			}

		}
	}
	public override void InitHitPoint(long life, long gold,int level)
	{
		base.InitHitPoint(life, gold,level);
		// Integer percentages truncate: life 1001 gives 500, 300 and 200, a total of 1000.
		AttackPoints[Body].SetMaxHP(life * 50 / 100);
		AttackPoints[Right].SetMaxHP(life * 30 / 100);
		AttackPoints[Left].SetMaxHP(life * 20 / 100);
	}

	/// <summary>
	/// The boss slides linearly to x = 200 over 5.5 s while six flash beats fire one second apart,
	/// from about 1.01 s to 6.01 s. After a 3 s pause, at about 9 s, it plays the normal animation
	/// and bossStart begins the fight.
	/// </summary>
	public IEnumerator FirstBossMove()
	{
		yield return new WaitForSeconds(0.01f);
		iTween.MoveTo(gameObject, iTween.Hash("x", 200, "time", 5.5f, "easeType",iTween.EaseType.linear));
		SoundManager.main.Play(SoundManager.SOUND_TYPE.Maou, false, 1f, 0.8f);
		yield return new WaitForSeconds(1.0f);
		FlashAndShake();
		yield return new WaitForSeconds(1.0f);
		FlashAndShake();

		yield return new WaitForSeconds(1.0f);
		FlashAndShake();
		yield return new WaitForSeconds(1.0f);
		FlashAndShake();
		yield return new WaitForSeconds(1.0f);
		FlashAndShake();
		animeObj.Play("first");
		yield return new WaitForSeconds(1.0f);
		FlashAndShake();
		yield return new WaitForSeconds(3.0f);
		animeObj.Play("normal");
		bossStart();
	}

	/// <summary>
	/// One beat: a shake of strength 15, a flash effect with pattern 7 and the ground sound.
	/// </summary>
	private void FlashAndShake()
	{
		ShackManager.getInstance().shake(15.0f);
		EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash);
		effect.SetEffectPattern(7);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1f, 0.8f);
	}

	/// <summary>
	/// Plays the ground sound and a shake, then places a ground effect offset by x and y from the
	/// boss's current local position.
	/// </summary>
	private void EffectCreate(float x, float y)
	{
		SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1f, 0.8f);
		ShackManager.getInstance().shake(15.1f);
		EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);
		Vector3 position = transform.localPosition;
		position.x += x;
		position.y += y;
		effect.transform.localPosition = position;
	}
	protected override void DeadAnime()
	{
		// The victory flag is set only when the current stage id is 204. BossDragon.firstMove
		// clears the same flag.
		if (GameManager.getInstance().GetBattleManager().NowStageId == 204)
		{
			GameManager.getInstance().IsDarkKingVictory = true;
		}
		animeObj.Play("dead");
	}
}
