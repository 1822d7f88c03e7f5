/*
 * Loads every stage from the stage_master CSV in Resources during Awake, then answers stage
 * queries. These cover lookup by id, unlock checks against saved stage levels and the current
 * party, which stages a level change unlocks, and random picks among raid and random-rank stages.
 * getInstance returns the instance once Awake has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//ステージ情報を格納している
//Excelで設定しているもの管理するやつ
public class StageDataBaseManager : MonoBehaviour
{

	List<StageDataBase> StageList;
	static StageDataBaseManager main;

	public const float MAX_PAR = 1000;
	// 最大ステージ数
	public const int STAGE_MAX = 8;
	//ステージのidは3けたまで
	public const int MAX_ID = 300;

	StageDataBase resultStageDataBase;

	void Awake()
	{
		StartLoadCard("stage_master");
		main = this;
	}

	static public StageDataBaseManager getInstance()
	{
		return main;
	}

	public StageDataBase GetStage(int id)
	{
		// Returns the first stage with that id, or null when none matches.
		return StageList.Find(x => (x.stageId == id));
	}

	//これプレイ可能なステージかどうか判定
	public bool IsPlayOkStage(int id, bool charaCheck)
	{

		// The id must exist, since the result is used without a null check.
		StageDataBase result = GetStage(id);

		int openStageId = result.StageLvOpen.StageId;
		int openStageLv = result.StageLvOpen.StageLevel;

		// Stage id 0 means no unlock requirement; otherwise, with requirement (3, 2), a saved
		// level of 1 on stage 3 makes this return false.
		if (openStageId != 0)
		{
			if (GameManager.getInstance().stageDataSaveLoad.GetStageLevelMemory(openStageId) < openStageLv)
			{
				return false;
			}
		}

		if (charaCheck)
		{
			// Null player slots are skipped; any one player of the required kind is enough.
			if (result.PartyInChara != SkillStatusFixingManager.CHARA_KIND.NONE)
			{
				var chars = PlayerManager.GetInstance().getPlayers();
				bool CharCheck = false;
				foreach (var obj in chars)
				{
					if (obj == null) { continue; }
					if (obj.charakind == result.PartyInChara)
					{
						CharCheck = true;
						break;
					}
				}

				if (!CharCheck)
				{
					return false;
				}
			}
		}
		return true;

	}


	//ステージレベルが上げられるかどうか 主に前提条件を把握する時
	/// <summary>
	/// チェックしたいステージクリア時にアンロックされるステージデータ一覧
	/// </summary>
	public List<StageDataBase> CalculationStageLevelToOpenStage(int checkStageId, int beforeLevel, int affterLevel)
	{
		// Keeps stages unlocked by checkStageId whose required level lies above beforeLevel and at
		// most affterLevel; going from 1 to 3 returns those needing 2 or 3.
		List<StageDataBase> result = StageList.FindAll(x => x.StageLvOpen.StageId == checkStageId);
		StageDataBase stage = GetStage(checkStageId);
		result = result.FindAll(x => x.StageLvOpen.StageLevel > beforeLevel);
		result = result.FindAll(x => x.StageLvOpen.StageLevel <= affterLevel);
		return result;
	}





	public StageDataBase getNowSelStage()
	{

		int id = GameManager.getInstance().GetBattleManager().NowStageId;

		// Null when the battle manager's current id matches no stage.
		return getInstance().GetStage(id);
	}




	public List<StageDataBase> GetStageList(StageDataBase.STAGE_RANK targetRank)
	{
		return StageList.FindAll(x => x.rank == targetRank);
	}

	/// <summary>
	/// Checks only saved levels against each unlock requirement, without the party check that
	/// IsPlayOkStage can add.
	/// </summary>
	public List<StageDataBase> GetPlayOkStage(StageDataBase.STAGE_RANK targetRank)
	{
		List<StageDataBase> result = StageList.FindAll(x => x.rank == targetRank);
		List<StageDataBase> retStage = new List<StageDataBase>();


		foreach (var obj in result)
		{
			if (GameManager.getInstance().stageDataSaveLoad.GetStageLevelMemory(obj.StageLvOpen.StageId) >= obj.StageLvOpen.StageLevel)
			{
				retStage.Add(obj);
			}
		}
		return retStage;
	}

	/// <summary>
	/// Picks uniformly among playable raid stages not in the saved raid list, or returns -1 when
	/// none remain.
	/// </summary>
	public int GetNewRaidStage()
	{
		List<StageDataBase> RaidStages = GetPlayOkStage(StageDataBase.STAGE_RANK.RAID);

		List<int> ClearListId = SaveLoad.getRaidStageList();

		List<int> RetId = new List<int>();
		for (int i = 0; i < RaidStages.Count; ++i)
		{
			bool nonCled = false;
			for (int j = 0; j < ClearListId.Count; ++j)
			{
				if (RaidStages[i].stageId == ClearListId[j])
				{
					nonCled = true;
					break;
				}
			}

			if (nonCled) { continue; }

			RetId.Add(RaidStages[i].stageId);
		}

		int retStageId = -1;
		if (RetId.Count >= 1)
		{
			retStageId = RetId[UnityEngine.Random.Range(0, RetId.Count)];
		}
		return retStageId;
	}

	//ボスのステージIDをとってくるものp
	public List<int> GetBossStageIdList()
	{

		//アンロックされている数を取ってくる
		List<StageDataBase> BossStages = GetPlayOkStage(StageDataBase.STAGE_RANK.BOSS);

		List<int> RetNumList = new List<int>();

		int prog = SaveLoad.GetStoryProgress();

		for (int i = 0; i < BossStages.Count; ++i)
		{
			if (IsBossStageNotClear(BossStages[i].stageId))
			{
				RetNumList.Add(BossStages[i].stageId);
			}

		}

		return RetNumList;
	}

	public bool IsBossStageNotClear(int stageId)
	{
		// True only when the saved level is exactly 1; any other value gives false.
		if (GameManager.getInstance().stageDataSaveLoad.GetStageLevelMemory(stageId) == 1)
		{
			return true;
		}
		return false;
	}


	public List<int> GetShuffleRandomStage()
	{

		List<StageDataBase> Stage = GetPlayOkStage(StageDataBase.STAGE_RANK.RANDOM);


		List<StageDataBase> difStage = Stage;
		//条件をみたしていないステージかどうかをみる
		difStage = difStage.FindAll(x => IsPlayOkStage(x.stageId, true));
		if (difStage.Count >= GameConst.RANDOM_STAGE_NUM)
		{
			Stage = difStage;
		}

		List<int> retIdList = new List<int>();

		// With fewer candidates than RANDOM_STAGE_NUM the result stays empty.
		if (Stage.Count >= GameConst.RANDOM_STAGE_NUM)
		{

			int loopCounter = 0;
			while (true)
			{

				int stageId = Stage[UnityEngine.Random.Range(0, Stage.Count)].stageId;

				//0じゃないもの、もしくは回数超えてたらループ


				bool isExist = false;


				// A draw is rejected if the stage was played, is already in the saved random list,
				// or was picked earlier in this call; the play count array is indexed directly by
				// stage id.
				if (SaveLoad.MySystemData.save_stage_PlayNum[stageId] >= 1)
				{
					isExist = true;
				}
				else if (SaveLoad.MySystemData.save_RandomStage.Contains(stageId))
				{
					isExist = true;

				}
				else
				{
					for (int i = 0; i < retIdList.Count; ++i)
					{
						if (retIdList[i] == stageId)
						{
							isExist = true;
							break;
						}
					}
				}

				// After more than 100 rejections every draw is accepted, so duplicates may appear
				// but the loop always ends.
				if (isExist)
				{
					loopCounter++;
					if (loopCounter <= 100)
					{
						continue;
					}
				}

				retIdList.Add(stageId);

				if (retIdList.Count >= GameConst.RANDOM_STAGE_NUM)
				{
					break;
				}
			}
		}

		return retIdList;



	}


	//全てのステージのデータをとってくる
	public List<StageDataBase> GetStageList()
	{
		// This is the live list, so changes made by the caller change the manager's data.
		return StageList;
	}

	//外部別ファイルにステージデータを記録しているものの読み込み

	void StartLoadCard(string fileName)
	{
		StageList = new List<StageDataBase>();

		// The asset Master/stage_master must exist, since a null asset throws on ToString.
		TextAsset tx = Resources.Load(string.Format("Master/{0}", fileName)) as TextAsset;
		ArrayList data = Library.ConvertCSV(tx.ToString());
		foreach (ArrayList row in data)
		{
			string[] columns = (string[])row.ToArray(typeof(string));
			StageList.Add(new StageDataBase(columns));
		}

		tx = null;
	}



}
