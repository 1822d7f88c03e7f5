/*
 * Plays an icicle particle and runs a coroutine. After 0.1 seconds it creates 25 hits 0.05 seconds
 * apart, then a frost burst of size 360 and power 4. It then waits one second, hides the particle
 * and ends, about 2.35 seconds in all.
 */
using UnityEngine;
using System.Collections;

public class Icicle : EffectMain
{
	[SerializeField]
	private ParticleSystem IcileEffect;

	public Icicle()
	{
	}

	public override void OnAwake()
	{
		base.OnAwake();
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		IcileEffect.gameObject.SetActive(true);
		IcileEffect.Play(true);
		StartCoroutine(EffectMove());
	}

	private IEnumerator EffectMove()
	{
		yield return new WaitForSeconds(0.1f);
		for (var i = 0; i < 25; i++)
		{
			var deadFlg = false;
			// Every third hit, 9 of the 25, passes true.
			if (i % 3 == 0)
			{
				deadFlg = true;
			}
			hitCreate(new Vector3(125, 250, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.25f, deadFlg, EnemyStatus.DEAD_TYPE.COLD, 3, 0.2f);
			yield return new WaitForSeconds(0.05f);
		}
		var frostBirst = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.FrostBirst).GetComponent<FrostBirst>();
		frostBirst.birstSetting(transform.localPosition, this, 360, 4);
		//1秒待機
		yield return new WaitForSeconds(1);
		IcileEffect.gameObject.SetActive(false);
		IcileEffect.Clear();
		InitEffect();
	}
}
