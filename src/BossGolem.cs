/*
 * Sets up a six-part boss made of a core and five fingers. firstMove registers speeches, names and
 * numbers each part, and sets a target order from the last finger down to the core. It starts
 * attacks with weapon status 20 and 0 for the core, and 1 with 4 to 6 for the fingers. GolemMove
 * slides the boss in, stamps six ground effects in time with the animation, then snaps it to its
 * resting position before bossStart. InitHitPoint gives the core half of life and splits the other
 * half evenly over the fingers.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BossGolem : BossObj
{
	/// <summary>
	/// Indexes shared by firstMove and InitHitPoint, so AttackPoints must hold the parts in this
	/// order.
	/// </summary>
	private const int Coa = 0;
	private const int Finger1 = 1;  // 大拇指
	private const int Finger2 = 2;  // 食指
	private const int Finger3 = 3;  // 中指
	private const int Finger4 = 4;  // 无名指
	private const int Finger5 = 5;  // 小指

	//ゴーレムの場合は誤差が少し出る可能性もあるので余裕もたして出現させる
	private const float BaseY = 15.0f;
	/// <summary>
	/// x that the entrance tween moves to, and the resting x set when the entrance ends.
	/// </summary>
	private const float BaseX = 130.0f;
	override public void firstMove()
	{
		SerifuDataList = new List<SerifuData>();
		Vector3 inPos = new Vector3(180.0f, 300.0f, 5.0f);
		SerifuDataList.Add(new SerifuData(new string[]
			{
				"初次见面\n我是巨人之臂",
				"让我见识一下你们那\n屠戮大王史莱姆的实力吧"
			}, StageDataBase.STAGE_RANK.BOSS, 1, inPos));


		SerifuDataList.Add(new SerifuData(new string[]
			{
				"上次是我大意了\n不过这次你们就没那么走运了"
			}, StageDataBase.STAGE_RANK.RAID, 1, inPos));

		SerifuDataList.Add(new SerifuData(new string[]
			{
				"你们竟然能做到这一步……\n只靠手的话看来这已经是极限了"
			}, StageDataBase.STAGE_RANK.RAID, 10, inPos));

		SerifuDataList.Add(new SerifuData(new string[]
			{
				"可恨呐……\n如果我的真身在此，这种小家伙……"
			}, StageDataBase.STAGE_RANK.RAID, 30, inPos));


		// The core is named but gets no id here; the fingers end up numbered 51 to 55 in order.
		List<EnemyMove> AttackList = getBossAttackPointList();
		AttackList[Coa].setName("核心");
		AttackList[Finger1].setId(56);
		AttackList[Finger1].setName("大拇指");
		AttackList[Finger1].setId(51);
		AttackList[Finger2].setName("食指");
		AttackList[Finger2].setId(52);
		AttackList[Finger3].setName("中指");
		AttackList[Finger3].setId(53);
		AttackList[Finger4].setName("无名指");
		AttackList[Finger4].setId(54);
		AttackList[Finger5].setName("小指");
		AttackList[Finger5].setId(55);
		// Target order 5 down to 0: the last finger first and the core last.
		targetOrderList = new List<int>();
		targetOrderList.Add(5);
		targetOrderList.Add(4);
		targetOrderList.Add(3);
		targetOrderList.Add(2);
		targetOrderList.Add(1);
		targetOrderList.Add(0);
		//ステータスのattackはボス補正のためここはゴーレムの攻撃力、後にボス補正がなされる
		AttackList[0].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(20.0f, 25.0f), new EnemyWeapon.EnemyWeaponStatus(20.0f, 0));
		// The fingers share a random float between 3 and 5. Their second weapon value rises from 4
		// on the first two fingers to 6 on the last two.
		AttackList[1].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3.0f, 5.0f), new EnemyWeapon.EnemyWeaponStatus(1.0f, 4));
		AttackList[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3.0f, 5.0f), new EnemyWeapon.EnemyWeaponStatus(1.0f, 4));
		AttackList[3].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3.0f, 5.0f), new EnemyWeapon.EnemyWeaponStatus(1.0f, 5));
		AttackList[4].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3.0f, 5.0f), new EnemyWeapon.EnemyWeaponStatus(1.0f, 6));
		AttackList[5].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3.0f, 5.0f), new EnemyWeapon.EnemyWeaponStatus(1.0f, 6));

		// GolemMove waits 0.01 s before tweening, so the x = 1230 set next is the slide's starting
		// point.
		StartCoroutine(GolemMove());
		transform.localPosition = new Vector3(1230.0f, BaseY, -50.0f);

		animeObj.Play("first");
		foreach (EnemyMove data in AttackPoints)
		{
			BossAnimationObj point = data as BossAnimationObj;
			point.SetAnimation(animeObj);
		}
		base.firstMove();

	}

	/// <summary>
	/// Remainders are dropped. For example, life 1013 gives the core 506 and each finger 506 / 5 =
	/// 101, a total of 1011.
	/// </summary>
	public override void InitHitPoint(long life, long gold,int level)
	{
		base.InitHitPoint(life, gold,level);
		long CoaNum = life / 2;
		long FingerNum = (life / 2) / 5;
		AttackPoints[Coa].SetMaxHP(CoaNum);

		AttackPoints[Finger1].SetMaxHP(FingerNum);
		AttackPoints[Finger2].SetMaxHP(FingerNum);
		AttackPoints[Finger3].SetMaxHP(FingerNum);
		AttackPoints[Finger4].SetMaxHP(FingerNum);
		AttackPoints[Finger5].SetMaxHP(FingerNum);
	}

	/// <summary>
	/// A 0.2 s slide to BaseX comes first. After 1.2 s, six ground effects 150 below the boss fire
	/// at 0.4 s and then 0.2 s gaps: the first at the centre, then sweeping from +50 to -50. After
	/// 2 s more, the fight starts.
	/// </summary>
	public IEnumerator GolemMove()
	{
		yield return new WaitForSeconds(0.01f);
		iTween.MoveTo(gameObject, iTween.Hash("x", BaseX, "time", 0.2f));
		animeObj.Play("first");
		//ゴーレムのアニメ合わせ
		yield return new WaitForSeconds(1.2f);
		EffectCreate(0.0f, -150.0f);
		yield return new WaitForSeconds(0.4f);
		EffectCreate(50.0f, -150.0f);
		yield return new WaitForSeconds(0.2f);
		EffectCreate(30.0f, -150.0f);
		yield return new WaitForSeconds(0.2f);
		EffectCreate(0.0f, -150.0f);
		yield return new WaitForSeconds(0.2f);
		EffectCreate(-30.0f, -150.0f);
		yield return new WaitForSeconds(0.2f);
		EffectCreate(-50.0f, -150.0f);

		yield return new WaitForSeconds(2.0f);
		// Also moves z from the entrance value of -50 to 120.
		transform.localPosition = new Vector3(BaseX, BaseY, 120.0f);
		animeObj.Play("normal");
		bossStart();
	}

	/// <summary>
	/// The offset is taken from the boss's position at the moment of each call.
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
}
