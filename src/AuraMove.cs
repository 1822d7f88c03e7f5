/*
 * Places an aura particle effect under its owning character. On start it tilts the effect to -75
 * degrees on x. Every frame OnMove puts it at an offset from the character's anime point.
 * ColorChange sets the start color of newly emitted particles.
 */
using UnityEngine;

public class AuraMove : EffectMain {

    [SerializeField]
    private ParticleSystem AuraEffect;

    public override void OnAwake()
    {
        base.OnAwake();


    }

    public override void OnStart(EffectMain main)
    {
        transform.localEulerAngles = new Vector3(-75, 0, 0);
        base.OnStart(main);
    }

    /// <summary>
    /// オーラの色変更
    /// </summary>
    /// <param name="col"></param>
    public void ColorChange(Color col) {
        AuraEffect.startColor = col;
    }

    public override void OnMove()
    {
        base.OnMove();

        // This needs an owner set through SetCharaData or setPower before the first frame;
        // otherwise getcharadata returns null here.
        Vector3 pos = getcharadata().GetAnimePointBase();

        // The position is offset down and forward from the base point: a base of (0, 50, 0) gives
        // (0, 30, 10).
        pos.y -= 20;
        pos.z += 10;

        transform.localPosition = pos;
    }



    public override void HitEraseEvent(GameObject obj)
    {
        base.HitEraseEvent(obj);
    }
}
