/*
 * Runs a three-stage freeze: three wind pulses, a blue Flash, then five frost bursts, after which
 * it clears its particles and ends. effectNum counts the pulses and the bursts and is zeroed
 * between stages.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreezeBarn : EffectMain
{
	[SerializeField]
	private List<ParticleSystem> freezeChargeList;
	private int scene;
	private float effectTimer;
	private int effectNum;

	public FreezeBarn()
	{
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		// Starting at 0.3 makes the first pulse come after 0.2 seconds.
		effectTimer = 0.3f;
		scene = 0;
		foreach (var obj in freezeChargeList)
		{
			obj.gameObject.SetActive(false);
		}
		damageColor = new Color(0, 0, 1);
	}
	public override void OnMove()
	{
		base.OnMove();
		effectTimer += Time.deltaTime;
		switch (scene)
		{
			case 0:
				if (effectTimer >= 0.5f)
				{
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Wind, false, 1, 0.8f);
					effectTimer = 0;
					hitCreate(new Vector3(300, 300, 50), transform.localPosition, new Vector3(20, 20, 20), new Vector3(0, 0, 0), 0.2f, false, EnemyStatus.DEAD_TYPE.COLD, 5, 0.05f);
					// Each pulse gives the new hit a speed hold of 2 seconds and lights the next
					// charge particle, so the list needs at least three entries.
					getHitObj().SetHoldSpeedTime(2.0f);
					freezeChargeList[effectNum].gameObject.SetActive(true);
					freezeChargeList[effectNum].Play();
					effectNum++;
				}

				if (effectNum >= 3)
				{
					effectNum = 0;
					scene += 1;
					effectTimer = 0;
				}
				break;
			case 1:
				if (effectTimer >= 1.0f)
				{
					// effectTimer is not reset here, so the first burst follows at once.
					scene += 1;
					var flash = (EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash);
					flash.SetEffectPattern(Flash.Color_Blue);
				}
				break;
			case 2:
				if (effectTimer >= 0.2f)
				{
					effectTimer = 0;
					var shootBom = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.FrostBirst).GetComponent<FrostBirst>();
					Vector3 point = transform.localPosition;
					// Offsets are integers from -50 to 49 on each axis, and the bursts use size
					// 360 and power 0.2.
					point.x += Random.Range(-50, 50);
					point.y += Random.Range(-50, 50);
					shootBom.birstSetting(point, this, 360, 0.2f);
					SoundManager.main.Play(SoundManager.SOUND_TYPE.bomBig, false, 1, 0.8f);
					effectNum++;
				}

				if (effectNum >= 5)
				{
					effectNum = 0;
					scene += 1;
					foreach (var obj in freezeChargeList)
					{
						obj.Clear();
					}
					InitEffect();
				}
				break;
		}
	}
}
