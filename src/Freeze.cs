/*
 * Fades a randomly rotated sprite from alpha 1 to 0 over one second, using the countdown itself as
 * the alpha, then ends.
 */
using UnityEngine;

public class Freeze : EffectMain
{
	[SerializeField]
	private SpriteRenderer effectObj;
	private float timer;

	public Freeze()
	{
	}

	public override void OnAwake()
	{
		base.OnAwake();
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		timer = 1;
		transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
	}

	public override void OnMove()
	{
		timer -= Time.deltaTime;

		effectObj.color = new Color(1, 1, 1, timer);
		if (timer <= 0)
		{
			InitEffect();
		}
	}
}
