/*
 * Handles skill attacks for this character. Each skill is one bit in status.skillBitNow.
 * AttackSkill sets the close-range stop distance and calls Infighting before base.AttackSkill
 * runs, and goAction maps the same bit to an AnimeBreaverType animation before base.goAction runs.
 * A skillBitNow of zero, or with more than one bit set, matches no case, so only the base methods
 * run.
 */
using UnityEngine;

//勇者の挙動

public class BraverMove : CharaBase {

	// Flags
	private const int NORMAL_SLASH = 0x01;
	private const int V_SLASH = 0x02;
	private const int CHARGE = 0x04;
	private const int SHIELD_BASCH = 0x08;
	private const int LIGHTNING_MAGIC = 0x10;
	private const int LIGHTNING_SLASH = 0x20;
	private int[] pars;

	public enum AnimeBreaverType{
		slash,	//掲げて振り下ろす
		w_slash,	//横降り

		charge,	//盾を構えて突進

		rash,		//突き刺し
		Raiden,	//雷

		t_slash2,	//ためて振り下ろす

		Num,
	}

	public override string getSkillAnime (int index)
	{
		// Enum.Parse accepts the numeric string, so index 3 gives AnimeBreaverType.rash and
		// returns "rash". An index with no defined member, such as 9, parses without error and
		// returns "9".
		return( (AnimeBreaverType)System.Enum.Parse( typeof( AnimeBreaverType ), index.ToString())).ToString();
	}

	//開始時に
	public override void onStart(){
		base.onStart();
		skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_BRAVER);
		status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
	}
		
	//スキル攻撃を決める時に
	public override void AttackSkill(){

		long flags = status.skillBitNow;

		switch(flags){
		case NORMAL_SLASH:
			// Every skill here uses the same 120 distance, so all six cases approach alike and
			// differ only in the animation chosen in goAction.
			setTargetInfightDistance( 120 );
			Infighting();
			break;

		case V_SLASH:
			setTargetInfightDistance( 120 );
			Infighting();
			break;

		case CHARGE:
			setTargetInfightDistance( 120 );
			Infighting();
			break;

		case SHIELD_BASCH:
			setTargetInfightDistance( 120 );
			Infighting();
			break;

		case LIGHTNING_MAGIC:
			setTargetInfightDistance( 120 );
			Infighting();
			break;

		case LIGHTNING_SLASH:
			setTargetInfightDistance( 120 );
			Infighting();
			break;
		}

		// Runs after the switch, so the distance above is already set, and it also runs when no
		// case matched.
		base.AttackSkill();
	}

	//アニメる時に
	public override void goAction(){

		long flags = status.skillBitNow;

		switch( flags ) {

			case NORMAL_SLASH:
				//禁断の二段構え☆
				setAnime( AnimeBreaverType.slash );
				break;

			case V_SLASH:
				setAnime( AnimeBreaverType.w_slash );
			break;

			case CHARGE:
				setAnime( AnimeBreaverType.charge );
			break;

			case SHIELD_BASCH:
				setAnime( AnimeBreaverType.rash );
				break;

			// The animations are not in flag order: LIGHTNING_MAGIC plays t_slash2 and
			// LIGHTNING_SLASH plays Raiden.
			case LIGHTNING_MAGIC:
				setAnime( AnimeBreaverType.t_slash2 );
				break;

			case LIGHTNING_SLASH:
				setAnime( AnimeBreaverType.Raiden );
				break;
		}

		base.goAction();
	}
}
