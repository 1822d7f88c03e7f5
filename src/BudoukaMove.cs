/*
 * Handles skill attacks for this character. Each skill is one bit in status.skillBitNow.
 * AttackSkill picks a per-skill stop distance and calls Infighting, and goAction maps the same bit
 * to an AnimeBudouType animation. In both methods the base implementation runs afterwards,
 * including when the value matches no case.
 */
using UnityEngine;

public class BudoukaMove : CharaBase {

		// Flags
		private const int NORMAL_JUB = 0x01;
		private const int KICK = 0x02;
		private const int THROWN = 0x04;
		private const int HADOU = 0x08;
		private const int UPPER = 0x10;
		private const int TORNADO = 0x20;
		private int[] pars;

		public enum AnimeBudouType{
			Jub,		//標準突き
			Kick,		//回転キック

			Thrown,	//投げ

			Hadou,		//波動

		Skill4,

		Tatumaki,	//たちまき
			
			Num,
		}

		public override string getSkillAnime (int index)
		{
		// The number is parsed as an enum value, so index 4 returns "Skill4" and index 5 returns
		// "Tatumaki".
		return( (AnimeBudouType)System.Enum.Parse( typeof( AnimeBudouType ), index.ToString())).ToString();
		}

	//開始時に
	public override void onStart(){
		base.onStart();
		skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_BUDOUKA);
		status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
	}

	//スキル攻撃を決める時に
	public override void AttackSkill(){

		long flags = status.skillBitNow;

		switch(flags){
		case NORMAL_JUB:
			// Distances differ by skill: jab and upper stop at 80, kick, throw and tornado at 60,
			// and HADOU at 250, keeping the character farthest from its target.
			setTargetInfightDistance( 80 );
			Infighting();
			break;

		case KICK:
			setTargetInfightDistance( 60 );
			Infighting();
			break;

		case THROWN:
			setTargetInfightDistance( 60 );
			Infighting();
			break;

		case HADOU:
			setTargetInfightDistance( 250 );
			Infighting();
			break;

		case UPPER:
			setTargetInfightDistance( 80 );
			Infighting();
			break;

		case TORNADO:
			setTargetInfightDistance( 60 );
			Infighting();
			break;
		}

		base.AttackSkill();
	}

	//アニメる時に
	public override void goAction(){

		long flags = status.skillBitNow;

		switch( flags ) {

		case NORMAL_JUB:
			//禁断の二段構え☆
			setAnime( AnimeBudouType.Jub );
			break;

		case KICK:
			setAnime( AnimeBudouType.Kick );
			break;

		case THROWN:
			setAnime( AnimeBudouType.Thrown );
			break;

		case HADOU:
			setAnime( AnimeBudouType.Hadou );
			break;

		case UPPER:
			// UPPER has no animation of its own name and plays Skill4, the enum entry at index 4.
			setAnime( AnimeBudouType.Skill4 );
			break;

		case TORNADO:
			setAnime( AnimeBudouType.Tatumaki );
			break;
		}

		base.goAction();
	}
}
