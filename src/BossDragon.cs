/*
 * Sets up a four-part boss whose entrance and game-over are timed coroutines. firstMove registers
 * one BOSS speech and three RAID speeches carrying the numbers 1, 10 and 30. It then clears
 * IsDarkKingVictory, arms each part and sets the target order. Last it starts FirstBossMove, which
 * hides the animator through three lightning strikes, shows it, runs flash beats and roars, and
 * calls bossStart. The dragon music is started inside that coroutine, and BossBgmPlay is
 * overridden with an empty body. InitHitPoint splits life 50/30/10/10 across orb, head, upper and
 * lower body. GameOver supplies the dragon's own ending sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDragon : BossObj
{
	/// <summary>
	/// Indexes used by InitHitPoint, so the parts in AttackPoints must follow this order.
	/// </summary>
	private const int Orbu = 0;
	private const int Head = 1;
	private const int UpperBody = 2;
	private const int UnderBody = 3;

	private float checkTimer;
	override public void firstMove()
	{
		SerifuDataList = new List<SerifuData>();
		Vector3 inPos = new Vector3(180.0f, 375.0f, 5.0f);
		SerifuDataList.Add(new SerifuData(new string[]
			{
				"恐惧了吗？后悔了吗？\n此乃吾之真正形态",
				"对于无名鼠辈来说已经做得很好了\n不过也到此为止了！",
				"统统给吾化为尘埃吧！\n喝啊啊啊啊！"
			}, StageDataBase.STAGE_RANK.BOSS, 1, inPos));
		// RAID-rank speeches, told apart by the numbers 1, 10 and 30 passed with them.
		SerifuDataList.Add(new SerifuData(new string[]
			{
				"你们这帮蝼蚁！\n杀了你们！我要杀了你们！"
			}, StageDataBase.STAGE_RANK.RAID, 1, inPos));

		SerifuDataList.Add(new SerifuData(new string[]
			{
				"蝼蚁们、呃不，勇者们\n你们的强大出乎我的意料"
			}, StageDataBase.STAGE_RANK.RAID, 10, inPos));

		SerifuDataList.Add(new SerifuData(new string[]
			{
				"脸、脸好痛！\n别打了，求你们别打啦！"
			}, StageDataBase.STAGE_RANK.RAID, 30, inPos));


		// Clears the flag that BossDarkKing.DeadAnime sets on stage 204.
		GameManager.getInstance().IsDarkKingVictory = false;
		// The orb gets the largest values: a random float between 30 and 35 and a weapon status of
		// 30 and 2.
		List<EnemyMove> AttackList = getBossAttackPointList();
		AttackList[0].setName("龙珠");
		AttackList[0].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(30.0f, 35.0f), new EnemyWeapon.EnemyWeaponStatus(30.0f, 2));
		AttackList[0].setId(51);
		AttackList[1].setName("龙颜");
		AttackList[1].setId(52);
		AttackList[1].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(10.0f, 15.0f), new EnemyWeapon.EnemyWeaponStatus(20.0f, 2));
		AttackList[2].setName("龙躯・上");
		AttackList[2].setId(53);
		AttackList[2].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3.0f, 7.0f), new EnemyWeapon.EnemyWeaponStatus(10.0f, 2));
		AttackList[3].setName("龙躯・下");
		AttackList[3].setId(53);
		AttackList[3].EnemyAttack.StartEnemyAttack(true, UnityEngine.Random.Range(3.0f, 7.0f), new EnemyWeapon.EnemyWeaponStatus(10.0f, 2));

		// Target order 2, 3, 1, 0: upper body, lower body, head, then the orb last.
		targetOrderList = new List<int>();
		targetOrderList.Add(2);
		targetOrderList.Add(3);
		targetOrderList.Add(1);
		targetOrderList.Add(0);

		// StartCoroutine runs the coroutine up to its first wait at once. The music therefore
		// starts and the animator is hidden before the position below is set.
		StartCoroutine(FirstBossMove());
		transform.localPosition = new Vector3(380.0f, 0.0f, 100.0f);

		foreach (EnemyMove data in AttackPoints)
		{
			BossAnimationObj point = data as BossAnimationObj;
			point.SetAnimation(animeObj);
		}
		isGameOverMove = false;
		base.firstMove();

	}

	public override void Move()
	{
		base.Move();
		checkTimer += Time.deltaTime;
	}
	public override void InitHitPoint(long life, long gold,int level)
	{
		base.InitHitPoint(life, gold,level);
		// Integer division truncates: life 1009 gives 504, 302, 100 and 100.
		AttackPoints[Orbu].SetMaxHP(life * 50 / 100);
		AttackPoints[Head].SetMaxHP(life * 30 / 100);
		AttackPoints[UpperBody].SetMaxHP(life * 10 / 100);
		AttackPoints[UnderBody].SetMaxHP(life * 10 / 100);
	}

	/// <summary>
	/// Left empty because the dragon music is started in FirstBossMove instead.
	/// </summary>
	protected override void BossBgmPlay()
	{
		
	}

	/// <summary>
	/// Lightning strikes come at about 1.01 s spacing, and the animator is shown at about 4.04 s.
	/// Four flash beats follow 2 s apart, up to about 12.04 s, then a 4 s pause. Three roars come 1
	/// s apart, and after 2 s more bossStart runs at about 21 s.
	/// </summary>
	public IEnumerator FirstBossMove()
	{
		SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.dragon, true);
		// Hidden through the lightning strikes and shown again just before the first animation
		// plays.
		animeObj.gameObject.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			yield return new WaitForSeconds(1.01f);
			SoundManager.main.Play(SoundManager.SOUND_TYPE.Lightning, false, 1f, 0.8f);
			ShackManager.getInstance().shake(30.0f);
			EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash);
			ef.SetEffectPattern(7);
		}

		yield return new WaitForSeconds(1.01f);
		animeObj.gameObject.SetActive(true);
		animeObj.Play("first");
		yield return new WaitForSeconds(2.0f);
		FlashAndShake();
		yield return new WaitForSeconds(2.0f);
		FlashAndShake();
		yield return new WaitForSeconds(2.0f);
		FlashAndShake();
		yield return new WaitForSeconds(2.0f);
		FlashAndShake();
		yield return new WaitForSeconds(4.0f);
		for (int i = 0; i < 3; i++)
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.Dragon, false, 1f, 0.8f);
			ShackManager.getInstance().shake(50.1f);
			yield return new WaitForSeconds(1.0f);
		}
		yield return new WaitForSeconds(2.0f);
		animeObj.Play("normal");
		bossStart();
	}

	/// <summary>
	/// One beat: a shake of 15, a flash with pattern 7 and the ground sound. GameOver reuses it as
	/// well.
	/// </summary>
	private void FlashAndShake()
	{
		ShackManager.getInstance().shake(15.0f);
		EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash);
		effect.SetEffectPattern(7);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1f, 0.8f);
	}

	/// <summary>
	/// Places a ground effect offset by x and y from the boss's current local position, with the
	/// ground sound and a shake.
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

	/// <summary>
	/// Stops normal movement, plays the buzzer, fades the music out and flashes. After 2 s the
	/// gameOver animation plays. After 2.3 s more the player is killed with a roar and an extra
	/// shake, and 1.5 s later the game-over UI opens.
	/// </summary>
	override protected IEnumerator GameOver()
	{
		normalMoveOk = false;
		SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, true, 1f, 0.8f);
		SoundBgm.main.FeadOutBGM();
		FlashAndShake();
		yield return new WaitForSeconds(2.0f);
		animeObj.Play("gameOver");
		yield return new WaitForSeconds(2.3f);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.Dragon, false, 1f, 0.8f);
		PlayerManager.GetInstance().PlayerDead();
		FlashAndShake();
		ShackManager.getInstance().shake(20.1f);
		yield return new WaitForSeconds(1.5f);
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
	}
}
