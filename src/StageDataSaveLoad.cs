/*
 * Reads and updates per-stage progress held in a shared SaveSystemData, all indexed by stage id:
 * current level, best level, play count and a start timestamp for random stages. The current stage
 * id comes from the BattleManager, and stage ranks are looked up through StageDataBaseManager. A
 * random stage's timer starts on its first level change after being cleared. CheckStageReset
 * clears that timer and the play count once the rank's reset hours have passed. The class also
 * tracks a daily free-reset allowance of five, the shuffled random stage list and a total clear
 * counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageDataSaveLoad
{
	public const int RANDOM_STAGE_MAX_PLAY_NUM = 3;

	private BattleManager _battleManager;
	private SaveSystemData _saveSystemData;
  public StageDataSaveLoad(BattleManager battleManager, SaveSystemData saveSystemData)
  {
		_battleManager = battleManager;
		_saveSystemData = saveSystemData;
  }

	public int GetStageLevel(int id)
	{
		return _saveSystemData.save_stage_level[id];
	}

	public int GetStageLevelMemory(int id)
	{
		return _saveSystemData.save_stage_levelMemory[id];
	}

	public bool IsExistenceNewStage(StageDataBase.STAGE_RANK rank)
	{
		foreach (var stage in StageDataBaseManager.getInstance().GetPlayOkStage(rank))
		{
			if (_saveSystemData.save_stage_levelMemory[stage.stageId] == 1)
			{
				return true;
			}
		}
		return false;
	}

	public int GetStagePlayNum(int id)
	{
		return _saveSystemData.save_stage_PlayNum[id];
	}

	public int GetNowStageLevel()
	{
		return GetStageLevel(_battleManager.NowStageId);
	}

  /// <summary>
  /// ステージの絶対的なレベル(ランクによって減少したもの)
  /// </summary>
  public int GetNowStageLevelToStageTypeVal()
  {
    return GetStageLevelToStageTypeVal(_battleManager.NowStageId);
  }

  /// <summary>
  /// ステージの絶対的なレベル(ランクによって減少したもの)
  /// </summary>
  public int GetStageLevelToStageTypeVal(int id)
  {
    var level = GetStageLevel(id);
		var add_level = level;

    var stageData = StageDataBaseManager.getInstance().GetStage(id);
    var rank = stageData.rank;

    switch (rank)
    {
    case StageDataBase.STAGE_RANK.RANDOM:
    case StageDataBase.STAGE_RANK.RAID:
    case StageDataBase.STAGE_RANK.NORMAL:
      // Integer division gives step bonuses, e.g. level 12 adds (12/5)*2=4 and (12/10)*3=3, giving
      // 19. Ranks not listed return the level unchanged.
      add_level += (level / 5)*2;//５レベル毎に２上昇
      add_level += (level / 10)*3;//１０レベル毎に３上昇
      break;
    }

    return add_level;
  }

  /// <summary>
  /// Adds to the current stage's level. If the result passes the best level, the best is raised and
  /// the gain above the old best is returned, e.g. best 7 and level 6 plus 3 gives 9 and returns 2.
  /// A negative amount can lower the level without touching the best.
  /// </summary>
  public int AddNowStageLevel_ReturnNewRecord(int level)
	{
		int id = _battleManager.NowStageId;
		_saveSystemData.save_stage_level[id] += level;

		int newLevelNum = 0;
		if (_saveSystemData.save_stage_level[id] > _saveSystemData.save_stage_levelMemory[id])
		{
			newLevelNum = _saveSystemData.save_stage_level[id] - _saveSystemData.save_stage_levelMemory[id];
			_saveSystemData.save_stage_levelMemory[id] = _saveSystemData.save_stage_level[id];
		}

		// The timer is set only while it is unset, and SetStageTime records it only for random
		// stages, so the reset window counts from the first level change after a clear.
		if (GetStagePlayTime(_battleManager.NowStageId) == 0)
		{
			SetStageTime(_battleManager.NowStageId);
		}
		return newLevelNum;
	}

	public void AddStagePlayNum()
	{
		_saveSystemData.save_stage_PlayNum[_battleManager.NowStageId]++;
	}

	public long GetStagePlayTime(int id)
	{
		if (_saveSystemData.saveStageTimer == null)
		{
			// Creates the timer array lazily for saves that lack it, in the save too; ids must stay below 300.
			_saveSystemData.saveStageTimer = SaveLoad.MySystemData.saveStageTimer = new long[StageDataBaseManager.MAX_ID];
		}
		return _saveSystemData.saveStageTimer[id];
	}

	/// <summary>
	/// Formats the time left in the reset window as h:m:s without zero padding, e.g. a 3-hour
	/// window with 1:20:15 elapsed gives "1:39:44". An unset timer returns an empty string.
	/// </summary>
	public string GetStageTimeSpanMsg(int id)
	{
		if (GetStagePlayTime(id) == 0)
		{
			return String.Empty;
		}

		TimeSpan ts = GetStageTimeSpan(id);

		int resetHourMax = GetResetHour(id);

		return (resetHourMax - ts.Hours -1) + ":" + (59 - ts.Minutes) + ":" + (59 - ts.Seconds);
	}

	public void CheckStageReset()
	{
		List<StageDataBase> stages = new List<StageDataBase>();
		// The loop runs once and collects only playable RANDOM stages.
		for (int i=0; i < 1; i++)
		{
			List<StageDataBase> kindStages = null;
			if (i == 0) kindStages = StageDataBaseManager.getInstance().GetPlayOkStage(StageDataBase.STAGE_RANK.RANDOM);
			foreach (var stage in kindStages)
			{
				stages.Add(stage);
			}
		}

		foreach (var stage in stages)
		{
			int stageId = stage.stageId;
			StageDataBase stageDataBase = StageDataBaseManager.getInstance().GetStage(stageId);
			if (stageDataBase.rank == StageDataBase.STAGE_RANK.RANDOM)
			{
				if (GetStagePlayTime(stageId) == 0)
				{
					continue;
				}

				int resetHourMax = GetResetHour(stageId);
				// Compares total elapsed hours, e.g. a random stage started 3.2 hours ago with a
				// 3-hour window is cleared.
				if (GetStageTimeSpan(stageId).TotalHours >= resetHourMax)
				{
					_saveSystemData.saveStageTimer[stageId] = 0;
					_saveSystemData.save_stage_PlayNum[stageId] = 0;
				}
			}
		}
	}

	/// <summary>
	/// A free reset adds one to the used free-reset count and stamps the time that
	/// CheckFreeResetOn's one-day check reads.
	/// </summary>
	public void ResetStage(int id,bool isFree)
	{
		_saveSystemData.save_stage_level[id] = 1;
		if (isFree)
		{
			_saveSystemData.addSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET,1);
			DateTime now = DateTime.Now;
			_saveSystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET] = now.Ticks;
		}
	}

	public void AllStageLevelReset()
	{
		// Values below 1 are left unchanged; only levels of 1 or more are set back to 1.
		for (int id = 0; id < _saveSystemData.save_stage_level.Length; id++)
		{
			if (_saveSystemData.save_stage_level[id] >= 1)
			{
				_saveSystemData.save_stage_level[id] = 1;
			}
		}
	}

	/// <summary>
	/// Sums the levels above the starting level 1 and skips values below 1, e.g. levels {1, 4, 0}
	/// give 0 + 3 = 3.
	/// </summary>
	public int GetAllStageLevelNum()
	{
		int num = 0;
		for (int id = 0; id < _saveSystemData.save_stage_level.Length; id++)
		{
			if (_saveSystemData.save_stage_level[id] >= 1)
			{
				num += _saveSystemData.save_stage_level[id] - 1;
			}
		}
		return num;
	}

	public void CheckFreeResetOn()
	{
		if (SaveLoad.IsOneDayCheck(SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET))
		{
			_saveSystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET,0);
		}
	}

	public int GetFreeResetNum()
	{
		const int FREE_NUM = 5;
		// Remaining free resets out of five; CheckFreeResetOn zeroes the used count once the
		// one-day check passes.
		return FREE_NUM - _saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET);
	}

	public bool IsFreeReset()
	{
		const int FREE_NUM = 5;
		if (_saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET) >= FREE_NUM)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Ranks not listed get 0 hours.
	/// </summary>
	private int GetResetHour(int id)
	{
		var stage = StageDataBaseManager.getInstance().GetStage(id);

		int hourMax = 0;
		switch (stage.rank)
		{
			case StageDataBase.STAGE_RANK.NORMAL:	hourMax = 12; break;
			case StageDataBase.STAGE_RANK.RANDOM:	hourMax = 3; break;
			case StageDataBase.STAGE_RANK.RAID:		hourMax = 24; break;
		}

		return hourMax;
	}

	private TimeSpan GetStageTimeSpan(int id)
	{
    // Elapsed time since the stored tick count; with an unset timer of 0 it is the whole current
    // tick count, so callers check for 0 first.
    return new TimeSpan(DateTime.Now.Ticks - GetStagePlayTime(id));
	}

	private void SetStageTime(int id)
	{
		var stage = StageDataBaseManager.getInstance().GetStage(id);
		if (stage.rank == StageDataBase.STAGE_RANK.RANDOM)
		{
			DateTime now = DateTime.Now;
			_saveSystemData.saveStageTimer[id] = now.Ticks;
		}
	}

	/// <summary>
	/// Zeroes the existing slots, then overwrites or appends the shuffled keys. If the new list is
	/// shorter, the trailing slots stay 0 and are not removed. The random timer is stamped only on
	/// a non-first shuffle with at least one key, and then all data is saved.
	/// </summary>
	public void ShuffleRandomStage(bool first)
	{
		List<int> keys = StageDataBaseManager.getInstance().GetShuffleRandomStage();

		for (int i = 0; i < _saveSystemData.save_RandomStage.Count; i++)
		{
			_saveSystemData.save_RandomStage[i] = 0;
		}

		for (int i = 0; i < keys.Count; i++)
		{
			if (_saveSystemData.save_RandomStage.Count <= i)
			{				
				_saveSystemData.save_RandomStage.Add(keys[i]);
			}
			else
			{
				_saveSystemData.save_RandomStage[i] = keys[i];
			}
		}

		if (!first && keys.Count >= 1)
		{
			DateTime now = DateTime.Now;
			_saveSystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_TIMER] = now.Ticks;
		}

		SaveLoad.SaveAll();
	}

	public List<int> GetRandomStage()
	{
		return _saveSystemData.save_RandomStage;
	}

	public bool IsPlayRandomStage(int id)
	{
		// Play is allowed while the count is below three, e.g. counts 0, 1 and 2.
		if (GetStagePlayNum(id) >= RANDOM_STAGE_MAX_PLAY_NUM)
		{
			return false;
		}
		return true;
	}

	public void AddClearStageNum(int addNum = 1)
	{
		int num = _saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR);
		num += addNum;
		_saveSystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR, num);
	}

	public int GetClearStageNum()
	{
		return _saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR);
	}
}
