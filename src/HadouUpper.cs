/*
 * Moves an effect upward in two phases: slowly at 50 per second for 0.55 s, then at 2500 per
 * second until InitEffect returns it.
 */
using UnityEngine;

public class HadouUpper : EffectMain
{
	private int scene;
	private float timer;

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        scene = 0;
        timer = 0.0f;
    }

    public override void OnMove()
    {
        Vector3 pos = transform.localPosition;
        timer += Time.deltaTime;
        switch (scene)
        {
            case 0:
                pos.y += Time.deltaTime * 50.0f;
                if (timer >= 0.55f)
                {
                    scene++;
                    timer = 0.0f;
                }
                break;
            case 1:
                // timer was reset at the phase change, so this 3 s counts from the switch.
                pos.y += Time.deltaTime * 2500.0f;
                if (timer >= 3.0f)
                {
                    InitEffect();
                }
                break;
        }
        transform.localPosition = pos;
    }
}
