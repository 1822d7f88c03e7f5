/*
 * Reads player experience, levels and party slots from a shared SaveSystemData and keeps each
 * stored level in step with its experience. Add_player_Exps adds experience, then recomputes the
 * level through GetExpToLevel, which climbs the GetNextExp curve. The two threshold getters feed
 * the stored level back into that same curve.
 */
using UnityEngine;

public class CharaStatusSaveData {

	SaveSystemData saveSystemData;

	CharaStatusSaveData charaStatusSaveData;

	public CharaStatusSaveData( SaveSystemData saveSystemData)
	{
		this.saveSystemData = saveSystemData;
	}

    public long Get_player_Exps(int id)
    {
        return saveSystemData.player_Exps[id];
    }

    public int Get_player_Levels(int id)
    {
        return saveSystemData.player_Levels[id];
    }

    public void Add_player_Exps(int id, long val)
    {
        // The level is rebuilt from the new total rather than carried over, so it depends only on
        // accumulated experience.
        saveSystemData.player_Levels[id] = 0;
        saveSystemData.player_Exps[id] += val;
        saveSystemData.player_Levels[id] = GetExpToLevel(saveSystemData.player_Exps[id]);
    }

    public int GetExpToLevel(long exp)
    {
        int level = 0;

        // Counts how many thresholds exp reaches. For example, exp 4000 passes GetNextExp(1)=1000
        // and GetNextExp(2)=4000 but not GetNextExp(3)=9000, so the level is 2.
        while (exp >= GetNextExp(level + 1))
        {
            level++;
        }
        return level;
    }

    public long GetBeforePlayerNextExp(int id)
    {
        int level = saveSystemData.player_Levels[id];
        return GetNextExp(level);
    }

    public long GetPlayerNextExp(int id) {
        int level = saveSystemData.player_Levels[id] + 1;
        return GetNextExp(level);
    }

    public long GetNextExp(int level) {
        long par = GameConst.LEVEL_BASE_EXP;//1000

        if (level >= 10) par = GameConst.LEVEL_10_EXP;//5000
        if (level >= 20) par = GameConst.LEVEL_20_EXP;//10000
        if (level >= 30) par = GameConst.LEVEL_30_EXP;//20000
        if (level >= 50) par = GameConst.LEVEL_50_EXP;//30000
        if (level >= 100) par = GameConst.LEVEL_100_EXP;//50000
        if (level >= 150) par = GameConst.LEVEL_150_EXP;//100000
        if (level >= 200) par = GameConst.LEVEL_200_EXP;//200000
        if (level >= 300) par = GameConst.LEVEL_300_EXP;//500000
        if (level >= 500) par = GameConst.LEVEL_500_EXP;//1500000

        // The tier multiplier times the level squared: level 3 needs 1000*9=9000, and level 10
        // jumps to 5000*100=500000.
        return par * (level * level);
    }

    //パーティーのキャラクターのID渡そう
    public int GetPartyCharaId(int index)
    {
        return saveSystemData.party_List[index];
    }

}
