/*
 * Estimates a stage's battle power from enemy life at a level. It starts from boss or regular base
 * life, adjusts it for the stage, multiplies by enemy count for regular stages, scales by level
 * for bosses, then divides it down.
 */
using UnityEngine;


public class StageCalculate
{
	static public long CalcStageBattlePower(int level , StageDataBase stage)
	{
		long maxDamage = EnemyManager.GetBaseLife(level);
		//敵をボスの体力で作って
		
		bool isBossResult = false;
		
		// RAID stages take the boss path as well as BOSS.
		if(stage.rank == StageDataBase.STAGE_RANK.BOSS ||
			stage.rank == StageDataBase.STAGE_RANK.RAID)
		{
			isBossResult = true;
		}
		 
		if(isBossResult)
		{
			maxDamage = BossManager.GetBaseBossLife(level);
		}
		
		maxDamage = EnemyManager.AddLifeStageVal(stage , maxDamage);
		
		if( stage.rank != StageDataBase.STAGE_RANK.BOSS &&
			stage.rank != StageDataBase.STAGE_RANK.RAID)
		{
			maxDamage *= stage.enemyNum;
		}
		 
		if(isBossResult)
		{
			maxDamage = BossManager.GetLevelToBossLife(maxDamage , level);
		}
		
		if(isBossResult)
		{
			switch(stage.bossType)
			{
				case BossManager.BOSS_TYPE.KingSlime:
				break;
				case BossManager.BOSS_TYPE.BossGolem:
				break;
			
				case BossManager.BOSS_TYPE.BossKuzira:
				break;
				case BossManager.BOSS_TYPE.BossMukuro:
				break;
				
				case BossManager.BOSS_TYPE.BossDarkKing:
				break;
				case BossManager.BOSS_TYPE.BossDragon:
				break;

			}
		}
		
		if(isBossResult)
		{
			// Integer division truncates; for example, a regular stage with adjusted life 1000 and
			// enemyNum 5 gives 5000 / 25 = 200.
			maxDamage /= 125;
		}
		else
		{
			maxDamage /= 25;
		}
		
		return maxDamage;
		
		
	}

}
