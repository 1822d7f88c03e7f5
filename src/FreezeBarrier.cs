/*
 * Orbits a ring of particle systems around a target object. They spread out to about 250 units
 * over one second, circle at 100 degrees per second for eight seconds, pull back over one second,
 * then clear and end. Every 0.3 seconds during the first two stages, each particle creates a hit
 * at its world position. SetTargetSetting must be called before the first move, because the target
 * anchors every position.
 */
using UnityEngine;

public class FreezeBarrier : EffectMain
{
	private GameObject TargetObj;
	[SerializeField]
	private ParticleSystem[] BarrierObj;
	private float effectTimer;
	private float[] angleList;
	private float barrierDistance;
	private float hitTimer;
	private int scene;
	private const float barrierDistanceMax = 250;
	public FreezeBarrier()
	{
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		effectTimer = 0;
		scene = 0;
	}
	public override void OnFirstMove()
	{
		base.OnFirstMove();
		angleList = new float[BarrierObj.Length];
		barrierDistance = 0;
		for (var i = 0; i < BarrierObj.Length; i++)
		{
			// Integer arithmetic spaces the particles evenly; for example, three particles sit at
			// 0, 120 and 240 degrees.
			var angle = 360 * i / BarrierObj.Length;
			angleList[i] = angle;
			BarrierObj[i].transform.localPosition = TargetObj.transform.localPosition;
			BarrierObj[i].Play();
		}
	}
	public override void OnMove()
	{
		base.OnMove();
		effectTimer += Time.deltaTime;
		switch (scene)
		{
			case 0:
				barrierDistance += Time.deltaTime * barrierDistanceMax;
				UpdateBarrierPoint();
				if (effectTimer >= 1.0f)
				{
					effectTimer = 0;
					scene += 1;
				}
				break;
			case 1:
				UpdateAngle();
				UpdateBarrierPoint();
				if (effectTimer >= 8.0f)
				{
					effectTimer = 0;
					scene += 1;
				}
				break;
			case 2:
				UpdateAngle();
				barrierDistance -= Time.deltaTime * barrierDistanceMax;
				UpdateBarrierPoint();
				if (effectTimer >= 1.0f)
				{
					effectTimer = 0;
					scene += 1;
				}
				break;
			case 3:
				for (var i = 0; i < BarrierObj.Length; i++)
				{
					BarrierObj[i].Clear();
				}
				InitEffect();
				break;
		}
		// No hits are created during the pull-back.
		if (scene <= 1)
		{
			hitTimer += Time.deltaTime;
			if (hitTimer >= 0.3f)
			{
				for (var i = 0; i < BarrierObj.Length; i++)
				{
					Vector3 HitPoint = BarrierObj[i].transform.position;
					hitCreate(new Vector3(150, 150, 50), HitPoint, new Vector3(0, 0, 0), 0.2f, true, EnemyStatus.DEAD_TYPE.COLD, 3, 0.3f);
				}
				hitTimer = 0;
			}
		}
	}

	private void UpdateAngle()
	{
		for (var i = 0; i < BarrierObj.Length; i++)
		{
			angleList[i] += Time.deltaTime * 100;
		}
	}

	private void UpdateBarrierPoint()
	{
		for (var i = 0; i < BarrierObj.Length; i++)
		{
			// Each particle sits barrierDistance from the target along its own angle, so the ring
			// follows the target.
			Vector3 barrierPos = Lib_MoveBase.MoveAngle(TargetObj.transform.localPosition, angleList[i], barrierDistance);
			BarrierObj[i].transform.localPosition = barrierPos;
		}
	}

	/// <summary>
	/// どこを中心にして回るか
	/// </summary>
	/// <param name="target"></param>
	public void SetTargetSetting(GameObject target)
	{
		TargetObj = target;
	}

}
