/*
 * Plays the Original particle system once it starts. After MaxTimer seconds (4 by default) it
 * clears the particles and returns itself to the pool through InitEffect.
 */
using UnityEngine;

public class Effect_NormalParticle : EffectMain {

    [SerializeField]
    private ParticleSystem Original;

    private GameObject CloneObj;
    private float timer;
    [SerializeField]
    private float MaxTimer = 4;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);

        timer = 0;
    }

    public override void OnMove()
    {
        // timer is exactly 0 only on the first OnMove after OnStart, so Play runs once per use.
        if (timer==0) {
            Original.gameObject.SetActive(true);
            Original.Play(true);
        }

        timer += Time.deltaTime;
        if(timer>= MaxTimer) {
            // Clear removes particles still alive, so none show when the instance is reused.
            Original.Clear();
			InitEffect();
        }

        base.OnMove();
    }
}
