/*
 * Runs a lightning strike as a per-frame state machine in OnMove, where scene counts the steps and
 * timer the seconds left in the current one. OnStart resets both, so each start replays the strike
 * from the beginning. The bolt particles start about 0.1 s after the first frame. The hit
 * particles, sound, yellow flash and hitCreate call follow about 0.1 s later, and both particle
 * systems are cleared and hidden 2.5 s after that.
 */
using UnityEngine;

public class Effect_Lightning : EffectMain
{
	float timer = 0.0f;
	int scene = 0;
	[SerializeField]
	private ParticleSystem LightningOriginal = null;
	[SerializeField]
	private ParticleSystem LightningHitOriginal = null;

	bool lightningHit = false;


	public Effect_Lightning ()
	{
	}
	
	public override void OnAwake ()
	{
		base.OnAwake ();

	}
	
	public override void OnStart(EffectMain main)
	{
		base.OnStart (main);
		timer = 0.0f;
		scene = 0;
	}


	        public override void OnMove ()
        {
			//終了判定計算開始場所ー－－－－－－－－－－－－－－－－－
			timer -= Time.deltaTime;
			//シーン切り替え
			switch(scene)
			{

			case 0:
					timer = 0.1f;
					scene++;
				break;
			case 1:
				if( timer <= 0.0f ){
					LightningOriginal.gameObject.SetActive(true);
					LightningOriginal.Play(true);
						timer = 0.1f;
						scene++;
				}
				break;
			case 2:
				if( timer <= 0.0f ){
					LightningHitOriginal.gameObject.SetActive(true);
					LightningHitOriginal.Play(true);
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Lightning,false,1.0f,0.8f);

					timer = 2.5f;
					Flash flash = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash;
					flash.SetEffectPattern(Flash.Color_Yellow);
					hitCreate
						(new Vector3(400.0f , 400.0f , 50.0f) , new Vector3(0.0f , 0.0f , 0.0f) , new Vector3(0.0f , 0.0f , 0.0f) , 0.2f , true , EnemyStatus.DEAD_TYPE.HOT , 5 , 1.0f);
					scene++;
				}
			
				break;
			case 3:
				if( timer <= 0.0f ){
						LightningOriginal.Clear();
						LightningOriginal.Stop();
					LightningOriginal.gameObject.SetActive(false);

						LightningHitOriginal.Clear();
						LightningHitOriginal.Stop();
					LightningHitOriginal.gameObject.SetActive(false);

						lightningHit = false;
					InitEffect();


						// Scene 4 matches no case, so later frames only run base.OnMove.
						scene++;
				}
				break;
			}
		base.OnMove ();
	}
}
