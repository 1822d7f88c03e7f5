/*
 * Throws an object in an arc. It grows in over 0.4 seconds, and after 0.5 seconds it flies a
 * two-point iTween path for 0.5 seconds. It then lands with an impact and a hit, and waits 15
 * seconds before ending. While waiting in scene 2, touching a hit whose DeadType is HOT makes it
 * explode once.
 */
using UnityEngine;

public class DoramuThrown : EffectMain
{
	private int scene;
	private float timer;
	private float hitCheckTimer;
	public DoramuThrown()
	{
	}

	/// <summary>
	/// 初回実行時のみ起動する処理
	/// </summary>
	public override void OnFirstMove()
	{
		base.OnFirstMove();
		scene = 0;
		timer = 0;
		transform.localScale = new Vector3(0, 0, 1);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.4f));
	}

	public override void OnMove()
	{
		base.OnMove();
		timer += Time.deltaTime;
		switch (scene)
		{
			case 0:
				if (timer >= 0.5f)
				{
					scene += 1;
					timer = 0;
					Vector3[] paths = new Vector3[2];
					// These are integer ranges: forward 225 to 399, end height -200 to 199. The
					// midpoint is 100 above the start, plus y when y is positive, so y 50 gives a
					// mid of 150 and an end of 50, while y -100 gives a mid of 100 and an end of
					// -100.
					float length = Random.Range(225, 400);
					float y = Random.Range(-200, 200);
					float y2 = 100;
					if (y >= 1)
					{
						y2 += y;
					}
					paths[0] = new Vector3(transform.localPosition.x + (length / 2), transform.localPosition.y + y2);
					paths[1] = new Vector3(transform.localPosition.x + length, transform.localPosition.y + y);
					iTween.MoveTo(gameObject, iTween.Hash("path", paths, "time", 0.5f, "easeType", iTween.EaseType.linear));
				}
				break;
			case 1:
				if (timer >= 0.5f)
				{
					var impuct = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct);
					impuct.transform.localPosition = transform.localPosition;
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Impact, false, 1, 0.8f);
					hitCreate(new Vector3(50, 50, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.1f, true, EnemyStatus.DEAD_TYPE.BOUND, 3, 0.1f);
					timer = 0;
					scene += 1;
				}
				break;
			case 2:
				if (timer >= 15)
				{
					scene += 1;
					timer = 0;
				}
				break;
			case 3:
				if (timer >= 0.1f)
				{
					InitEffect();
				}
				break;
		}
	}

	public override void InitEffect()
	{
		// Stops the tweens first so no path or scale tween keeps moving the object.
		iTween.Stop(this.gameObject);
		base.InitEffect();
	}


	// 自身のRigidbody2Dにコライダがヒットしたとき
	private void OnTriggerEnter2D(Collider2D col)
	{
		// Only a landed, waiting object reacts, and moving on to scene 3 blocks a second
		// explosion.
		if (scene != 2)
		{
			return;
		}
		//当たり判定を持っているかを判断する
		var hitObj = col.gameObject.GetComponent<HitMain>();
		if (hitObj == null)
		{
			return;
		}
		//燃やされる敵のみに影響受ける
		if (hitObj.DeadType != EnemyStatus.DEAD_TYPE.HOT)
		{
			return;
		}
		var bom = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.DoramuBom);
		bom.transform.localPosition = transform.localPosition;
		SoundManager.main.Play(SoundManager.SOUND_TYPE.bomBig, false, 1, 0.8f);
		hitCreate(new Vector3(300, 300, 250), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.1f, true, EnemyStatus.DEAD_TYPE.RANDOM, 5, 0.9f);
		ShackManager.getInstance().shake(2.0f);
		scene++;
		timer = 0;
	}
}
