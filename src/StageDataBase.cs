/*
 * Parses one CSV row of stage master data into read-only properties, reading columns strictly in
 * order through a running index. The order is id, name, detail, rank, background kind, life
 * factor, enemy count, boss type, unlock requirement, required party character and the enemy list,
 * with drop data taken from the remaining columns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StageDataBase : CsvLoadBase
{
	static public string[] StageLankText = { "ストーリー" , "育成" , "リベンジ" , "ボス" };
	public StageDataBase(string[] columns = null)
	{
		// With a null row every property keeps its default, including null enemy lists.
		if (columns == null) { return; }

		int num = 0;
		stageId = (int.Parse(columns[num++]));
		stageName = (columns[num++]);
		detail = (columns[num++]);
		// Enum columns ignore case; an unknown name throws and aborts the whole row.
		rank = (STAGE_RANK)Enum.Parse(typeof(STAGE_RANK), columns[num++], true);
		kind = (STAGE_KIND)Enum.Parse(typeof(STAGE_KIND), columns[num++], true);

		LifeVal = (float.Parse(columns[num++]));
		enemyNum = (int.Parse(columns[num++]));

		bossType = (BossManager.BOSS_TYPE)Enum.Parse(typeof(BossManager.BOSS_TYPE), columns[num++], true);

		// The unlock column holds two comma-separated integers, stage id then level; for example
		// "3,2" requires saved level 2 on stage 3.
		string[] splitIntegerItem = columns[num++].Split(',');
		StageLvOpen = new StageLevelToOpen(int.Parse(splitIntegerItem[0]), int.Parse(splitIntegerItem[1]));

		PartyInChara = (SkillStatusFixingManager.CHARA_KIND)Enum.Parse(typeof(SkillStatusFixingManager.CHARA_KIND), columns[num++], true);



		string[] enemyFront = columns[num++].Split('/');


		// Items separated by '/' alternate type and rate, so "T1/50/T2/30" yields two pairs; an
		// odd trailing item is dropped by the halving.
		int enemyPairNum = enemyFront.Length / 2;
		InitEnemy();
		for (int i = 0; i < enemyPairNum; ++i)
		{

			// A pair that fails to parse is logged and the loop moves on to the next pair.
			try
			{
				int front = i * 2;
				EnemyStatus.ENEMY_TYPE enemyType = (EnemyStatus.ENEMY_TYPE)Enum.Parse(typeof(EnemyStatus.ENEMY_TYPE), enemyFront[front], true);

				// Enum values up to 13 go to the regular lists and higher ones to the leader
				// lists.
				if ((int)enemyType <= 13)
				{
					enemyTypes.Add(enemyType);
					enemyPars.Add(float.Parse(enemyFront[front + 1]));
				}
				else
				{
					leaderTypes.Add(enemyType);
					leaderPars.Add(float.Parse(enemyFront[front + 1]));
				}
			}
			catch { Debug.LogError("this.stageName" + this.stageName); }

		}

		dropData = new DropData();
		// Drop data is read starting at the column right after the enemy list.
		LoadDropItemData(dropData, columns, num);
	}

	//ステージ数
	public int stageId { get; private set; }
	//stage名
	public string stageName { get; private set; }
	//そのステージ、ちょっと詳しい情報
	public string detail { get; private set; }
	//ステージの難易度
	public STAGE_RANK rank { get; private set; }
	//背景の種類
	public STAGE_KIND kind { get; private set; }
	//敵の体力増減値
	public float LifeVal { get; private set; }
	//出現できる敵の数	
	public int enemyNum { get; private set; }

	//ボスタイプ
	public BossManager.BOSS_TYPE bossType { get; private set; }

	//プレイ可能なステージ Id
	public StageLevelToOpen StageLvOpen { get; private set; }
	//出現確定でいるキャラ
	public SkillStatusFixingManager.CHARA_KIND PartyInChara { get; private set; }

	//どんなザコ敵がでてくるか
	public List<EnemyStatus.ENEMY_TYPE> enemyTypes { get; private set; }
	//その敵の出現確率
	public List<float> enemyPars { get; private set; }

	//どんなリーダー敵がでてくるか
	public List<EnemyStatus.ENEMY_TYPE> leaderTypes { get; private set; }
	//その敵の出現確率
	public List<float> leaderPars { get; private set; }

	//ドロップ情報
	public DropData dropData { get; private set; }

	/// <summary>
	/// Gives all four spawn lists fresh empty instances; the constructor calls it before filling
	/// them.
	/// </summary>
	public void InitEnemy()
	{
		enemyTypes = new List<EnemyStatus.ENEMY_TYPE>();
		enemyPars = new List<float>();

		leaderTypes = new List<EnemyStatus.ENEMY_TYPE>();
		leaderPars = new List<float>();
	}

	public class StageLevelToOpen
	{
		public StageLevelToOpen(int id, int level) { StageId = id; StageLevel = level; }
		public int StageId { get; private set; }
		public int StageLevel { get; private set; }
	}


	//ステージの種類
	public enum STAGE_KIND
	{
		NONE,
		STAGE_GRASS,		//草原
		STAGE_GRASS_NIGHT,	//草原・夜
		STAGE_CAVE,	//洞窟	
		STAGE_CAVE_RED,//赤い洞窟
		STAGE_SEA,	//海の底
		STAGE_GRAVE,//墓場
		STAGE_GRAVE_NIGHT,//墓場・夜
		STAGE_DARK_CASTLE,//暗黒城
		LAST_BATTLE,//ラストバトル
	}
	//アイテムの種類
	public enum ITEM_KIND
	{
		ITEM_NOEN,		//なし
		ITEM_HIME,		//ひめ金
		ITEM_SKILL,		//スキル
		ITEM_CHARA,		//キャラ
	}
	//ステージの難易度
	public enum STAGE_RANK
	{
		NORMAL,
		RANDOM,			//レア敵
		RAID,//レイド敵
		BOSS,//ボス
	}


}
