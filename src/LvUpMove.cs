/*
 * Floats an effect upward at 165 units per second and returns it through InitEffect one second
 * after each OnStart.
 */
using UnityEngine;

public class LvUpMove : EffectMain
{
	[SerializeField]
	tk2dSprite numOriginal;

	private float timer;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
		timer = 1.0f;
    }

    public override void OnMove()
    {
		{
			timer -= Time.deltaTime;

			Vector3 pos = transform.localPosition;
			pos.y += Time.deltaTime * 165.0f;

			transform.localPosition = pos;

			if (timer <= 0)
			{
				InitEffect();
			}
		}
    }
}
