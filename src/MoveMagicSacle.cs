/*
 * A magic circle effect. On start iTween grows it from scale 0 to 35 on x and y over one second.
 * Every frame it holds x at -75 degrees and spins around z. EndSacle shrinks it back to 0 and
 * calls InitEffect one second later.
 */
using UnityEngine;

public class MoveMagicSacle : EffectMain
{
    public override void OnAwake()
    {
        base.OnAwake();

        
    }

    public override void OnStart(EffectMain main)
    {
        transform.localScale = new Vector3(0, 0, 0);

        iTween.ScaleTo(gameObject, iTween.Hash("x", 35, "y", 35, "time", 1f));

        base.OnStart(main);

    }

    public override void OnMove()
    {
        Vector3 pos = transform.localEulerAngles;

        pos.x = -75f;
        // Spins at 100 degrees per second; at 60 fps that is about 1.67 degrees per frame.
        pos.z += Time.deltaTime*100;

        transform.localEulerAngles = pos;
        base.OnMove();
    }

    public void EndSacle() {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 1f));
        // The one-second delay matches the shrink tween, so the effect returns to the pool only
        // after it has fully shrunk.
        Invoke("InitEffect", 1f);
    }

    public override void HitEraseEvent(GameObject obj)
    {
        base.HitEraseEvent(obj);
    }
}
