/*
 * Plays a fist animation; 0.1 seconds later it shows and plays an impact animation at scale 0.35
 * with a sound, and it ends 0.3 seconds after that.
 */
using UnityEngine;

public class Effect_Fist : EffectMain
{
	[SerializeField]
	private tk2dSpriteAnimator fistAnime;
	[SerializeField]
	private tk2dSpriteAnimator impuctAnime;
	private float timer;
	private int scene;
	public Effect_Fist()
	{
	}

	public override void OnStart(EffectMain main)
	{
		fistAnime.Play();
		// Zero scale keeps the impact hidden until scene 1.
		impuctAnime.transform.localScale = new Vector3(0, 0);
		timer = 0;
		scene = 0;
	}
	public override void OnMove()
	{
		base.OnMove();
		timer += Time.deltaTime;
		switch (scene)
		{
			case 0:
				if (timer >= 0.1f)
				{
					impuctAnime.transform.localScale = new Vector3(0.35f, 0.35f);
					impuctAnime.Play();
					timer = 0;
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Impact, false, 1, 0.8f);
					scene += 1;
				}
				break;
			case 1:
				if (timer >= 0.3f)
				{
					InitEffect();
				}
				break;
		}
	}
}
