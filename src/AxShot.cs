/*
 * Drives a thrown axe effect whose behaviour depends on the effect pattern: 0 and 2 spin one way,
 * 1 spins the other, and 3 is a double-size variant. The axe flies toward the angle from
 * CalculationEnemyAngle until its first contact, and HitEraseEvent then moves it to scene 1. In
 * scene 1, pattern 2 flies back to the character, pattern 3 deals five timed hits, and the others
 * veer off. A shared _lifeTimer ends the effect through InitEffect, and several of these paths
 * shorten or extend it.
 */
using UnityEngine;

public class AxShot : EffectMain
{
	private float _moveAngle;
	private float _angleChangeSpeed;
	private Vector3 _firstPoint = Vector3.zero;
	private int scene;
	private float _lifeTimer;
	private float _animeTimer;
	private int _exAxHit;

	private const int L_AX = 0;
	private const int R_AX = 1;
	private const int LAST_AX = 2;
	private const int EX_AX = 3;

	private const float RETURN_AX_TIME = 0.6f;

	public AxShot()
	{
	}

	public override void OnFirstMove()
	{
		base.OnFirstMove();
		scene = 0;

		_moveAngle = CalculationEnemyAngle();

		//角度
		float angle = 0;
		//大きさ
		Vector3 ScaleBase = new Vector3(1, 1, 1);
		// Sets the starting tilt in degrees and the spin added on every move; pattern 3 also
		// doubles the scale.
		switch (GetEffectPattern())
		{
			case L_AX:
			case LAST_AX:
				angle = -25;
				_angleChangeSpeed = -50;
				break;
			case R_AX:
				angle = -110;
				_angleChangeSpeed = 50;
				break;
			case EX_AX:
				angle = 40;
				_angleChangeSpeed = -50;
				ScaleBase = new Vector3(2, 2, 2);
				break;
		}

		transform.localScale = ScaleBase;
		transform.localEulerAngles = new Vector3(0, 0, angle);
		// A hit is already created at launch, before any contact.
		hitCreate(new Vector3(5, 5, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 4, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 1, 0.1f);
		_firstPoint = transform.localPosition;
		_animeTimer = 0;
		// Four seconds of life unless a contact or the return path changes it.
		_lifeTimer = 4;
		_exAxHit = 0;
	}

	public override void OnMove()
	{
		base.OnMove();

		//回転処理
		Vector3 moveAngle = transform.localEulerAngles;
		// Adds _angleChangeSpeed degrees on each call, independent of Time.deltaTime.
		moveAngle.z += _angleChangeSpeed;
		transform.localEulerAngles = moveAngle;


		//寿命を減らす
		_lifeTimer -= Time.deltaTime;
		// The lifetime is checked before the scene handling, and the rest of this move still runs
		// after InitEffect.
		if (_lifeTimer <= 0)
		{
			InitEffect();
		}
		switch (scene)
		{
			case 0:

				switch (GetEffectPattern())
				{
					// Pattern 2 turns back after 0.3 seconds of flight even if it hit nothing.
					case LAST_AX:
						_animeTimer += Time.deltaTime;
						//戻ってくるまでの時間
						if (_animeTimer >= 0.3f)
						{
							scene++;
							LastAxReturn();
						}
						break;
				}

				//移動予定地を再計算
				transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition, _moveAngle, 30);
				break;
			case 1:

				switch (GetEffectPattern())
				{
					case EX_AX:
						_animeTimer += Time.deltaTime;
						// Pattern 3 hits every 0.2 seconds, at most five times, and re-aims at the
						// enemy angle each time; the fifth hit uses power 0.5, cuts life to 0.3
						// seconds and adds a big sound, a shake and a double-size impact.
						if (_animeTimer >= 0.2f && _exAxHit < 5)
						{
							ImpuctCrate();
							float power = 0.1f;
							_exAxHit++;

							//移動予定地を再計算
							_moveAngle = CalculationEnemyAngle();
							if (_exAxHit == 5)
							{
								power = 0.5f;
								_lifeTimer = 0.3f;
								SoundManager.main.Play(SoundManager.SOUND_TYPE.bomBig, false, 1, 0.8f);
								ShackManager.getInstance().shake(10.5f);
								var ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.HitImpact);
								ef.transform.localPosition = transform.localPosition;
								ef.transform.localScale = new Vector3(2, 2, 2);
							}
							else
							{
								SoundManager.main.Play(SoundManager.SOUND_TYPE.AxAttack, false, 1, 0.8f);
							}
							hitCreate(new Vector3(150, 150, 100), new Vector3(0, 0, 0), new Vector3(0, 0, 0), power, true, EnemyStatus.DEAD_TYPE.RANDOM, 4, 0.1f);
							_animeTimer = 0;
						}
						float movePower = 5;
						// The axe drifts at 5 units per move between hits, then at 30 after the
						// fifth.
						if (_exAxHit >= 5)
						{
							movePower = 30;
						}
						transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition, _moveAngle, movePower);
						break;
					case LAST_AX:
						//戻ってくる
						float moveTime = 0.3f;
						Vector3 movePoint = this.getcharadata().GetAnimePointBase();
						movePoint.y += 120;
						movePoint.x += 50;
						// Called on every move toward a point 50 right of and 120 above the
						// character's anime base point, so the axe keeps following the character.
						iTween.MoveUpdate(gameObject, iTween.Hash("position", movePoint, "time", moveTime, "easetype", iTween.EaseType.linear, "islocal", true));
						break;
					default:
						//移動予定地を再計算
						transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition, _moveAngle, 30);
						break;
				}
				break;
		}
	}

	public override void HitEraseEvent(GameObject obj)
	{
		// Only the first contact counts, because switching to scene 1 makes later calls do
		// nothing.
		if (scene == 0)
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.AxAttack, false, 1, 0.8f);
			scene = 1;
			ImpuctCrate();
			var power = 0.9f;
			// The last hitCreate argument is 0.9, or 0.1 for pattern 3.
			switch (GetEffectPattern())
			{
				case EX_AX:
					power = 0.1f;
					break;
			}
			hitCreate(new Vector3(50, 50, 100), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.1f, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 2, power);

			switch (GetEffectPattern())
			{
				case EX_AX:
				// Pattern 3 gets 4.1 seconds for its five-hit sequence.
				_lifeTimer = 4.1f;
				break;
				case LAST_AX:
				LastAxReturn();
				break;
				// The other patterns veer off by an integer offset from -90 to 89 degrees and live
				// one more second.
				default:
				//移動先を設定
				_moveAngle += Random.Range(-90, 90);
				_lifeTimer = 1;
				break;
			}
		}
	}

	/// <summary>
	/// Impuctを出す
	/// </summary>
	private void ImpuctCrate()
	{
		// Spawns the impact at the axe's position, at scale 0.7, or 1 for pattern 3.
		float scale = 0.7f;
		switch (GetEffectPattern())
		{
			case EX_AX:
				scale = 1f;
				break;
		}
		var Sef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct);
		Sef.transform.localPosition = transform.localPosition;
		Sef.transform.localScale = new Vector3(scale, scale, scale);
	}

	/// <summary>
	/// 0.6秒で主人公のもとに戻ってくる	/// </summary>
	private void LastAxReturn()
	{
		//0.6秒で戻ってこれるスピードを計算してぶつける
		float moveTimer = RETURN_AX_TIME - _animeTimer;
		// Life becomes what remains of 0.6 seconds: _animeTimer 0.31 leaves 0.29 seconds, and a
		// contact at 0.1 seconds leaves 0.5.
		_lifeTimer = moveTimer;
	}
}
