/*
 * Handles skill attacks for this character. AttackSkill sets a 250 stop distance and calls
 * Infighting for five skills, while GUNGNIR starts its animation at once without approaching.
 * goAction maps the skill bit in status.skillBitNow to an AnimeHimeType animation. Both methods
 * finish with the base implementation.
 */
using UnityEngine;

public class HimeMove : CharaBase {

		// Flags
		private const int LANCE = 0x01;
		private const int SWING = 0x02;
		private const int GATLING = 0x04;
		private const int BIG_ROLLING = 0x08;
		private const int TORUNADO_DRILL = 0x10;
		private const int GUNGNIR = 0x20;
		private int[] pars;

		public enum AnimeHimeType{
			lance,		//攻撃
			swing,	//薙ぎ払い

			gatling2, //ガトリング

			t_slash2,		//横一文字のひかり

		rolling3,

		tornado,

		special,

			Num,
		}

		public override string getSkillAnime (int index)
		{
		// Because t_slash2 sits at index 3, index 4 returns "rolling3" and index 6 returns
		// "special".
		return( (AnimeHimeType)System.Enum.Parse( typeof( AnimeHimeType ), index.ToString())).ToString();
		}

	//開始時に
	public override void onStart(){
		base.onStart();
		skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_HIME);
		status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
	}

	//スキル攻撃を決める時に
	public override void AttackSkill(){

		long flags = status.skillBitNow;

		switch(flags){
		case LANCE:
				// All five approach skills share the 250 distance, so they differ only in
				// animation.
				setTargetInfightDistance( 250 );
				Infighting();
			break;

		case SWING:
				setTargetInfightDistance( 250 );
				Infighting();
			break;

		case GATLING:
				setTargetInfightDistance( 250 );
				Infighting();
			break;

		case BIG_ROLLING:
				setTargetInfightDistance( 250 );
				Infighting();
			break;

		case TORUNADO_DRILL:
				setTargetInfightDistance( 250 );
				Infighting();
			break;

		case GUNGNIR:
			// Calls goAction directly before base.AttackSkill, so the special animation is set
			// with no approach.
			goAction();
			break;
		}

		base.AttackSkill();
	}

	//アニメる時に
	public override void goAction(){

		long flags = status.skillBitNow;

		switch( flags ) {

		case LANCE:
			setAnime( AnimeHimeType.lance );
			break;

		case SWING:
			setAnime( AnimeHimeType.swing );
			break;

		case GATLING:
			setAnime( AnimeHimeType.gatling2 );
			break;

		case BIG_ROLLING:
			setAnime( AnimeHimeType.rolling3 );
			break;

		case TORUNADO_DRILL:
			setAnime( AnimeHimeType.tornado );
			break;

		case GUNGNIR:
			//世界を引き裂く一撃☆
			setAnime( AnimeHimeType.special );
			break;
		}

		base.goAction();
	}
}
