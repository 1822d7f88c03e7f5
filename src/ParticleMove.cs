/*
 * Wraps a particle system in the effect lifecycle. Each start clears leftover particles and plays
 * the system again with its children. Each move clears it once it has stopped, then runs the base
 * movement.
 */
using UnityEngine;

public class ParticleMove : EffectMain
{
	[SerializeField]
	private ParticleSystem ParticleObj;

	float timer;
	int scene;
	private float hitTimer;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
		scene = 0;
		timer = 0.0f;
		eraseParticle();
		ParticleObj.Play(true);
    }
	void eraseParticle()
	{
		ParticleObj.Clear();
	}
    public override void OnMove()
    {
		if (ParticleObj.isStopped)
		{
			eraseParticle();
		}

		base.OnMove();
    }

    public override void HitEraseEvent(GameObject obj)
    {
        base.HitEraseEvent(obj);
    }
}
