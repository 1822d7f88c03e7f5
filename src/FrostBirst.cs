/*
 * Makes a burst of ice whose particle start size and speed both equal the configured size.
 * birstSetting must be called before the first move, which starts the particle and creates a hit
 * only when power is positive. The burst ends after 1.5 seconds.
 */
using UnityEngine;

public class FrostBirst : EffectMain
{
	private ParticleSystem FrostHitOriginal;
	private float effectSize;
	/// <summary>
	/// 0=ダメージは無い
	/// </summary>
	private float birstPower;
	private float timer;
	public FrostBirst()
	{
	}
	public override void OnFirstMove()
	{
		base.OnFirstMove();
		if (FrostHitOriginal == null)
		{
			FrostHitOriginal = GetComponent<ParticleSystem>();
		}
		FrostHitOriginal.startSize = effectSize;
		FrostHitOriginal.startSpeed = effectSize;
		FrostHitOriginal.Play(true);
		damageColor = GameConst.FROST_DAMAGE_COLOR;
		if (birstPower > 0)
		{
			// The hit width is two thirds of the size; for example, 360 gives 240.
			hitCreate(new Vector3(effectSize / 3f * 2f, effectSize / 3f * 2f, 50f), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.2f, true, EnemyStatus.DEAD_TYPE.COLD, 4, birstPower);
		}
		timer = 1.5f;
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		damageColor = GameConst.FROST_DAMAGE_COLOR;
	}

	public override void OnMove()
	{
		base.OnMove();
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			FrostHitOriginal.Clear();
			FrostHitOriginal.gameObject.SetActive(false);
			InitEffect();
		}
	}
	/// <summary>
	/// 氷が飛び散る演出
	/// </summary>
	/// <param name="point"></param>
	/// <param name="ef"></param>
	/// <param name="size"></param>
	/// <param name="power"></param>
	public void birstSetting(Vector3 point, EffectMain ef, float size, float power)
	{
		transform.localPosition = point;
		// Passes the source effect to pastePower before the size and power are stored.
		pastePower(ef);
		effectSize = size;
		birstPower = power;
	}
}
