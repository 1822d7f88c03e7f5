/*
 * Plays a frost cloud particle with a wind sound and creates a hit with a frost impact sound once
 * per second; after ten hits, about ten seconds, it hides the particle and ends.
 */
using UnityEngine;

public class FreezeCloud : EffectMain
{
	[SerializeField]
	private ParticleSystem FrostShotOriginal;
	private float timer;
	private int hitNum;

	public FreezeCloud()
	{
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.Wind, false, 1, 0.8f);
		// Clearing first removes particles left from an earlier run.
		FrostShotOriginal.Clear();
		FrostShotOriginal.gameObject.SetActive(true);
		FrostShotOriginal.Play(true);
		hitNum = 0;
		damageColor = GameConst.FROST_DAMAGE_COLOR;
	}

	public override void OnMove()
	{
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.frostimpact, false, 1, 0.8f);
			hitCreate(new Vector3(250, 250, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.1f, true, EnemyStatus.DEAD_TYPE.COLD, 5, 0.1f);
			timer = 0;
			hitNum++;
			if (hitNum >= 10)
			{
				eraseFrostShotObj();
				InitEffect();
			}
		}
	}
	private void eraseFrostShotObj()
	{
		FrostShotOriginal.Clear();
		FrostShotOriginal.gameObject.SetActive(false);
	}
}
