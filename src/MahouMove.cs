/*
 * Handles skill attacks for this character. Five skills start goAction 0.1 seconds after
 * AttackSkill through Invoke. BREATH_FROST first moves to a fixed point at (-285, 0, 0). In
 * goAction, every skill except NORMAL_FROST starts a charge effect with a longer timer for
 * stronger skills, then sets its AnimeMahouType animation before the base action runs.
 */
using UnityEngine;

//魔法使いの挙動

public class MahouMove : CharaBase {

	// Flags
	private const int NORMAL_FROST = 0x01;
	private const int MULTI_FROST = 0x02;
	private const int ICICLE = 0x04;
	private const int BARN = 0x08;
	private const int SKILL4 = 0x10;
	private const int BREATH_FROST = 0x20;
	private int[] pars;

	public enum AnimeMahouType{
		magicFew,		//攻撃

		magic,


		frostBreath,

		magic_Cofin,

		magic_Barn,

		Skill4,

		MagicCharge,
		
		Num,
	}

	public override string getSkillAnime (int index)
	{
		return( (AnimeMahouType)System.Enum.Parse( typeof( AnimeMahouType ), index.ToString())).ToString();
	}

	//開始時に
	public override void onStart(){
		base.onStart();
		skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_MAHOU);
		status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
	}
		
	//スキル攻撃を決める時に
	public override void AttackSkill(){

		long flags = status.skillBitNow;

		//チャージ速度の変更
		switch(flags){

		case NORMAL_FROST:
		case MULTI_FROST:
		case ICICLE:
		case BARN:
		case SKILL4:

			// Invoke finds the method by name on this instance, so the overriding goAction below
			// is the one called after the delay.
			base.Invoke("goAction", 0.1f);
			break;

		case BREATH_FROST:
			// Unlike the other skills, this one moves to a fixed position instead of to an enemy,
			// and does not schedule goAction here.
			setTargetMovePoint( new Vector3( -285.0f,  0.0f, 0.0f ));
			startMoveTargetPoint();
			break;
		}

		base.AttackSkill();
	}

	//アニメる時に
	public override void goAction(){

		long flags = status.skillBitNow;

		switch( flags ) {

		case NORMAL_FROST:
			// The basic frost has no charge. Charge times rise by skill: 1.0, 1.4, 2.2, 3.0 and
			// 3.5 for the breath.
			setAnime( AnimeMahouType.magicFew, string.Empty, true );
			break;

		case MULTI_FROST:
			ChargeMagicEffect(1.0f);
			setAnime( AnimeMahouType.magic, string.Empty, true );
			break;

		case ICICLE:
			ChargeMagicEffect(1.4f);
			setAnime( AnimeMahouType.magic_Cofin, string.Empty, true );
			break;

		case BARN:
			ChargeMagicEffect(2.2f);
			setAnime( AnimeMahouType.magic_Barn, string.Empty, true );
			break;

		case SKILL4:
			ChargeMagicEffect(3.0f);
			setAnime( AnimeMahouType.Skill4, string.Empty, true );
			break;

		case BREATH_FROST:
			ChargeMagicEffect(3.5f);
			setAnime( AnimeMahouType.frostBreath );
			break;
		}

		base.goAction();
	}

	/// <summary>
	/// Plays the status-up sound, creates a blue-tinted aura (0.5, 0.5, 1), calls CreateMagicSacle
	/// and sets the charge timer to the given seconds.
	/// </summary>
	void ChargeMagicEffect(float timer){
		SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup,false,1.0f,0.8f);
		AuraCreate(new Color(0.5f,0.5f,1.0f));
		CreateMagicSacle();
		SetChargeTimer(timer);

	}
}
