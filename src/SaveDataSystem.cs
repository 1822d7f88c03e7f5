/*
 * Holds the whole persistent game state in one serializable struct, plus the static and helper
 * classes that load, default, query and save it. SaveLoad.InitializeAuto must run first. On its
 * first call it deserializes SaveSystemData through ASerialize under THIS_TAG when PlayerPrefs has
 * that key, or builds defaults otherwise. It then builds the gacha, material and ranking helpers
 * from that struct. Most values live in two 100-entry arrays indexed by the SAVE_KIND and
 * SAVE_LONG_KIND enums, and timer slots store DateTime.Now ticks. Skill, level and special-item
 * data feed the damage, HP and battle-point formulas, and SaveAll folds elapsed play time in
 * before writing everything back.
 */
using UnityEngine;
using System.Collections.Generic;

using System;


/// <summary>
/// This is a value type. Assigning it or passing it to a constructor copies scalar fields such as
/// name and varsion, but arrays and lists stay shared references. Element writes made through any
/// copy therefore reach every copy that holds the same arrays.
/// </summary>
[System.Serializable]
public struct SaveSystemData {

	/// <summary>
	/// Used both as the PlayerPrefs key that HasSaveData checks and as the tag given to
	/// ASerialize.Load and ASerialize.Save.
	/// </summary>
	public	const string	THIS_TAG = "SSD_MUSOU";	//セーブ情報のタグ（ロード時の確認などに使う）

	/// <summary>
	/// Progress threshold for special items: each full 100 of accumulated progress becomes one
	/// level in AddSpecialItem.
	/// </summary>
	public const int MAX_SAVE_VAL = 100;
	//一致した場合バージョンが違う、もしそこから以前のバージョンをロードした際にスクリプトエラーがでたら
	//セーブ情報をリセットする
	public		const	int	NOW_VERSION = 0;				//セーブデータのバージョン（説明が長くなるので、.cs参照）
	/// <summary>
	/// Length of msgVal as allocated by _InitializeSaveData.
	/// </summary>
	public		const	int	MAX_SAVE_MSG_VAL = 20;			//融通の聞くデータのメッセージの最大数をここから操作

	//ランキング
	public long[] Ranking_Top_Id;
	public string[] Ranking_Top_Name;
	public long[] Ranking_Top_Score;
	public long[] Ranking_Top_BattlePower;
	public string[] Ranking_Top_Party;
	public long[] Ranking_Top_Rank;

	/// <summary>
	/// Around_* mirrors Top_*. Both sets are parallel arrays of GameConst.MAX_RANKING_NUM entries,
	/// so index i across Id, Name, Score, BattlePower, Party and Rank describes one ranking row.
	/// </summary>
	public long[] Ranking_Around_Id;
	public string[] Ranking_Around_Name;
	public long[] Ranking_Around_Score;
	public long[] Ranking_Around_BattlePower;
	public string[] Ranking_Around_Party;
	public long[] Ranking_Around_Rank;
	//
	public int varsion;										//データのバージョン
	/// <summary>
	/// One entry per stage id, sized StageDataBaseManager.MAX_ID. Both this array and the Memory
	/// copy start every stage at 1 on a fresh save.
	/// </summary>
	public	int[]	save_stage_level;							//全話のステージ情報（クリア度や、特殊アイテムなどの情報をここにまとめている）
	public	int[]	save_stage_levelMemory;						//全話のステージ情報（クリア度や、特殊アイテムなどの情報をここにまとめている）

	/// <summary>
	/// Parallel to save_stage_level; it is allocated alongside it and left at zero on a fresh save.
	/// </summary>
	public int[]	save_stage_PlayNum;						//データベースのプレイした数
	
	/// <summary>
	/// Boss ids kept in insertion order and edited only through addBossStage and removeBossStage.
	/// Duplicates are allowed.
	/// </summary>
	public List<int>	save_RaidStage;
	public List<int>	save_RandomStage;
	/// <summary>
	/// One long per stage id, allocated at zero alongside the other stage arrays.
	/// </summary>
	public long[]	saveStageTimer;

	/// <summary>
	/// Indexed by the CHARA_KIND value cast to int (30 slots). It feeds attack percent, HP and the
	/// skill level cap.
	/// </summary>
	public int[]	player_Levels;							//的な武将レベル
	/// <summary>
	/// Indexed [character, skill], sized 30 by 25. Column 0 is the base level that drives level-up
	/// cost, the level cap and GetSkillLevelPower.
	/// </summary>
	public int		[,]skill_Levels;
	public long[]	player_Exps;

	/// <summary>
	/// Awakening count per [character, skill]. The Par array below holds progress toward the next
	/// step, and AddSkillAwakeningPar keeps that progress below 100 after each crossing.
	/// </summary>
	public int [,]skill_levelsOver;
	public int [,]skill_levelsOverPar;


	/// <summary>
	/// Backing field for party_List, hidden from the debugger view. A fresh save fills it with
	/// three NONE slots.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private List<int> ma;
	public  List<int> party_List { get { return ma; } set { ma = value; } }

	/// <summary>
	/// Three parallel lists: position i in the id, level and progress lists describes one special
	/// item. They are built by InitSpecialItemList and only appended to, so positions stay aligned.
	/// </summary>
	private List<int> specialItemIdList;
	private List<int> specialItemLevelList;
	private List<int> specialItemParList;



	//------------------------------
	public	int[]		saveDataVal;						//その他融通の聞くデータ
	public	string		name;									//ユーザーネーム
	//------------------------------

	public string[]				msgVal;								//その他融通の聞くデータ	
	/// <summary>
	/// Indexed by SAVE_LONG_KIND, with 100 entries on a fresh save. Timer slots hold DateTime.Now
	/// ticks, and 0 means the timer was never set.
	/// </summary>
	public	long[]		saveDataValLong;					//その他融通の聞く時間データ

	
	/// <summary>
	/// saveDataVal is indexed by the SAVE_KIND value, so every accessor assumes the array exists
	/// and the enum value is below its length (100 on a fresh save).
	/// </summary>
	public void addSaveData( SaveLoad.SAVE_KIND index , int val ){

		saveDataVal[(int)index] += val;

	}

	public void setSaveData( SaveLoad.SAVE_KIND index , int val ){

		saveDataVal[(int)index] = val;

	}

	public int getSaveData( SaveLoad.SAVE_KIND index  ){

		return saveDataVal[(int)index];

	}
	
	/// <summary>
	/// The ranking slot stores an id number, and setRank overwrites that same slot.
	/// </summary>
	public int	getRanking(  ){
		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_RANKING  ];
		
	}
	public void setRank(int rank)
	{
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_RANKING  ] = rank;
	}

	public int GetGameSpeed()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_SPEED];
	}
	
	/// <summary>
	/// Only a stored 1 counts as on; 0 or any other value reads as off.
	/// </summary>
	public bool GetGameAuto()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_AUTO] == 1;
	}

	public void SetGameSpeed(int  num)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_SPEED] = num;
	}

	public void SetGameAuto(int  num)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_AUTO] = num;
	}

	public int	getID(){
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_ID ];
	}

	public void setID( int id ){
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_ID ] = id;
	}

	public long GetMaxUser()
	{
		return saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_MAXUSER];
	}

	public void SetMaxUser(long num)
	{
		saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_MAXUSER] = num;
	}

	public int getFirstLoad(){
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_FIRST_LOAD_OK ];
	}

	public void	setFirstLoad( int data  ){
		
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_FIRST_LOAD_OK ] = data;
		
	}

	/// <summary>
	/// Returns true unconditionally without reading any save data.
	/// </summary>
	public bool isIosTrader(){
		return true;
	}

	public int getbgm(  ){
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_BGM ];
	}

	public void SetBGM( int bgm )
	{
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_BGM ] = bgm;
	}

	public int getse(  ){
		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_SE ];
	}

	public void SetSE( int se )
	{
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_SE ] = se;
	}

	public int GetNotificationGacha()
	{
		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_GACHA ];
	}
	public void SetNotificationGacha(int val)
	{

		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_GACHA ] = val;
	}

	public int GetNotificationShuffle()
	{
		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_SHUFFLE ];
		
	}

	public void SetNotificationShuffle(int val)
	{
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_SHUFFLE ] = val;
	}

	public int GetTutorialSlime()
	{
		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_TUTORIAL_SLIME ];
		
	}

	public void SetTutorialSlime(int val)
	{
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_TUTORIAL_SLIME ] = val;
	}

	public int GetKakinCristal()
	{
		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_KAKIN_CRISTAL_NUM ];
	}

	public void AddKakinCristal(int val)
	{
		
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_KAKIN_CRISTAL_NUM ] += val;
	}

	public int GetBossKill()
	{
		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_BOSS_KILL ];
	}
	
	public void AddBossKill(int val)
	{
		
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_BOSS_KILL ] += val;
	}

	/// <summary>
	/// index 0 to 3 maps to slots KIND_FIRST_BONUS_1 to _4 (50 to 53). A slot still at 0 means the
	/// bonus has not been taken, and SetObuFirstBonus marks it with 1.
	/// </summary>
	public bool IsObuFirstBonuse(int index)
	{
		if(saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_BONUS_1 + index] == 0)
		{
			return true;
		}
		return false;
	}

	public void SetObuFirstBonus(int index)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_BONUS_1 + index] = 1;
	}

	public int	GetCristalGachaNum()
	{		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_NUM ];
	}
	public int	GetCristalGachaAllNum()
	{		
		return saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_ALL_NUM ];
	}

	public void	InitCristalGachaNum()
	{		
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_NUM ] = 0;
	}
	/// <summary>
	/// Adds to both the current and the running-total counters. InitCristalGachaNum clears only the
	/// current one, so the total keeps growing.
	/// </summary>
	public void	AddCristalGachaNum(int val)
	{		
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_NUM ] += val;
		saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_ALL_NUM ] += val;
	}



	#region SpecialShuffleItem

	/// <summary>
	/// Replaces all three lists at once, which discards any stored items and keeps the lists
	/// aligned.
	/// </summary>
	public void InitSpecialItemList()
	{
		specialItemIdList = new List<int>();
		specialItemLevelList = new List<int>();
		specialItemParList = new List<int>();

	}
	
	/// <summary>
	/// Registers an unseen id at level 0 with 0 progress, adds val to its progress, and converts
	/// each full MAX_SAVE_VAL of progress into one level.
	/// </summary>
	public void AddSpecialItem(int id,int val)
	{
		
		// Checking one list is enough because InitSpecialItemList always creates all three
		// together.
		if(specialItemLevelList == null)
		{
			InitSpecialItemList();
		}

		if(!specialItemIdList.Exists(x => x == id))
		{
			specialItemIdList.Add(id);
			specialItemLevelList.Add(0);
			specialItemParList.Add(0);
		}
		
		
		int index = specialItemIdList.FindIndex(x => x == id);

		specialItemParList[index] += val;
		
		// Worked example: progress 90 plus val 250 gives 340. The loop runs three times, leaving
		// progress 40 and level +3.
		while(specialItemParList[index] >= MAX_SAVE_VAL)
		{
			
			specialItemParList[index] -= MAX_SAVE_VAL;
			specialItemLevelList[index] += 1;
		}
		
	}
	
	
	public Save_SpecialItemStatus GetSpecialItemToId(int id)
	{
		if(specialItemIdList == null || !specialItemIdList.Exists(x => x == id))
		{
			// Returns null for an unknown id (or a save without the lists), so callers must check.
			return null;
		}
		
		// Ids are unique because AddSpecialItem appends an id only when it is absent, so the first
		// match is the only one.
		int index = specialItemIdList.FindIndex(x => x == id);
		return new Save_SpecialItemStatus(specialItemIdList[index],specialItemLevelList[index],specialItemParList[index]);
	}
	
	/// <summary>
	/// No null or range check is made here; index must lie in 0 to GetSpecialItemDataMax() - 1.
	/// </summary>
	public Save_SpecialItemStatus GetSpecialItemToIndex(int index)
	{
		return new Save_SpecialItemStatus(specialItemIdList[index],specialItemLevelList[index],specialItemParList[index]);
	}
	
	
	/// <summary>
	/// Returns 0 when the lists were never created, so callers can loop over indices without
	/// checking for null first.
	/// </summary>
	public int GetSpecialItemDataMax()
	{
		
		if(specialItemIdList == null)
		{
			return 0;
		}
		return specialItemIdList.Count;
	}
	#endregion
	
}


/// <summary>
/// アプリで使う、保存とセーブのやり方を記した物
/// （一番主要となるクラス）
/// </summary>
public static class SaveLoad 
{

	public	const string	FileName  = "samuraiMusou";
	public		const string	TagPrefix = "samuraiMusou?tag=";
	/// <summary>
	/// This is a public static field, not a property, so member writes and method calls made
	/// through SaveLoad.MySystemData change the stored state directly rather than a temporary copy.
	/// </summary>
	public  static SaveSystemData	MySystemData ;
	/// <summary>
	/// These helpers are assigned only in InitializeAuto and stay null until it has run.
	/// </summary>
	public  static SaveLoadGacha	GachaData { get; private set; }
	public	static	SaveLoadMaterial MaterialData { get; private set; }
	public static SaveLoad_Ranking RankingData { get; private set; }


	/// <summary>
	/// Once this is set, later InitializeAuto calls skip loading and only rebuild the helpers from
	/// the data already in memory.
	/// </summary>
	private	static	bool	Initialized = false;				//is loaded ?

	public	const	int		PROGRESS_FIRST		= 1;
	public	const	int		PROGRESS_MUZU		= 2;

	/// <summary>
	/// Powers of two, so the clear flags for several difficulties can be combined in one int.
	/// </summary>
	public	const	int		CLEAR_BIT_NORMAL	= 1;
	public	const	int		CLEAR_BIT_HARD		= 2;
	public	const	int		CLEAR_BIT_VERY_HARD	= 4;

	public	const	int		SKILL_EVO_NO		= 0;
	public	const	int		SKILL_NEW			= 1;
	public	const	int		SKILL_EVO			= 2;

	/// <summary>
	/// Tutorial steps (GetTutorialHelp): the first victory leaves 8, the ranking screen then moves
	/// it to 9, which GameManager also sets when a battle starts at 8.
	/// </summary>
	public	enum	TUTORIAL_KIND{
		RANK_PRESENT		= 8,
		STEP_BOSS_INIT		= 9,
	}

	public	enum	SaveDataType{
		System,
	}




	/// <summary>
	/// Values are positions in saveDataVal, and saved data stores values by position. Members
	/// therefore keep their numbers, must stay below the array length (100), and index 0 is not
	/// named.
	/// </summary>
	public	enum 	SAVE_KIND{

		KIND_PLAY_HOUR					= 1,					//遊んだ時間秒
		KIND_PLAY_MINUTE,										//遊んだ時間分

		KIND_ID							,						//プレイヤーID.

		KIND_RANKING					,						//ランキングオブジェクトのID

		KIND_SAVER_VAR					=9,							//セーバーの一致確認用

		KIND_SAVE_SPEED					=10,
		KIND_SAVE_AUTO					=11,
		
		KIND_BGM						=22,
		KIND_SE							,
		KIND_FIRST_LOAD_OK				=26,						//ロードが最初の起動かどうか
		
		KIND_ENEMY_BASE_LEVEL			=30,					//敵キャラの強さ
		KIND_STAGE_SELECT_ID				,					//プレイ中のステージGUID
		KIND_STORY_PROGRESS					,					//ストーリーの進行度
		KIND_TUTORIAL						,					//チュートリアルをしたか
		KIND_LOSE							,					//何回負けたか
		KIND_FREE_GACHA_NUM					=37,				//無料ガチャ
		KIND_FREE_RESET						,					//無料リセット
		KIND_STAGE_CLEAR					,					//全体のクリア率
		KIND_RANKING_PRESENT					,					//ランキング報酬
		KIND_NOTIFICATION_GACHA					,				//ガチャの通知
		KIND_NOTIFICATION_SHUFFLE				,				//シャッフルの通知
		KIND_TUTORIAL_SLIME				,							//スライムのチュートリアル
		KIND_KAKIN_CRISTAL_NUM					,				//課金クリスタルの数
		KIND_BOSS_KILL						,					//ボス討伐回数
		KIND_CRISTAL_GACHA_NUM				,					//クリスタルガチャの現在の数
		KIND_CRISTAL_GACHA_ALL_NUM			,					//クリスタルガチャの累計数
		/// <summary>
		/// Four consecutive slots, 50 to 53, addressed as KIND_FIRST_BONUS_1 + index by the Obu
		/// bonus accessors.
		/// </summary>
		KIND_FIRST_BONUS_1					=50,					//オブの報酬１
		KIND_FIRST_BONUS_2					,					//オブの報酬２
		KIND_FIRST_BONUS_3					,					//オブの報酬３
		KIND_FIRST_BONUS_4					,					//オブの報酬４
	}


	/// <summary>
	/// Values are positions in saveDataValLong. The implicit numbering runs from 0 to 17, which is
	/// consistent with the explicit 18 below.
	/// </summary>
	public	enum 	SAVE_LONG_KIND{
		
		KIND_LONG_PLAY_TIME					,					//プレイ時間
		KIND_LONG_ALL_SCORE					,					//今まで取得したスコア
		KIND_LONG_TIME_TICK_SHARE			,					//鍛錬の書のタイムティック
		KIND_LONG_GOLD						,					//お金
	
		/// <summary>
		/// BOCK1 to BOCK5 must stay consecutive (4 to 8), because the skill-book accessors address
		/// them as BOCK1 + type.
		/// </summary>
		KIND_LONG_SKILL_BOCK1				,					//斬撃の書
		KIND_LONG_SKILL_BOCK2				,					//連撃の書
		KIND_LONG_SKILL_BOCK3				,					//矢の書
		KIND_LONG_SKILL_BOCK4				,					//雷の書
		KIND_LONG_SKILL_BOCK5				,					//回復の書
		KIND_LONG_CRISTAL					,					//クリスタル
		KIND_LONG_POTION_TICK				,					//回復ポーション
		KIND_LONG_CHURCH_TIMER				,					//教会のタイマー
		KIND_LONG_GACHA_TIMER				,					//ガチャのタイマー
		KIND_LONG_ORB_TIMER					,					//オーブガチャのタイマー
		KIND_LONG_RANDOM_TIMER				,					//ランダムのタイマー
		KIND_LONG_LOGIN_BONUS				,					//ログインボーナス
		KIND_LONG_STAGE_RESET				,					//ステージ復活
		KIND_LONG_MOVIE_SHOW_TIMER			,

		KIND_LONG_RANKING_MAXUSER			=18,				//ランキングの最大参加数
		KIND_LONG_RANKING_PRESENT_GET_TIMER					,					//ランキング報酬のタイマー

	}


//-------------------------------------------------
	

	public	static		void	InitializeAuto(){
	
		//user data load ok ?

		Library.LogNumber( "InitializeAuto" , 3 );

		// Loads or defaults the data only on the first call. Any exception thrown by
		// deserialization falls back to a fresh default save in place of the stored one.
		if( Initialized == false ){

			if( HasSaveData() ){

				try
				{
					MySystemData = ASerialize.Load<SaveSystemData>( SaveSystemData.THIS_TAG );
					
				}
				catch {
					// Replaces MySystemData entirely, so a save that cannot be read starts over
					// with default values.
					_InitializeSaveData();
					//load error,
				}

			}
			else{

				_InitializeSaveData();

			}

			Initialized = true;
		
		}

		// Runs on every call. Each helper gets a copy of the struct that shares its arrays and
		// lists, so rebuilding keeps the helpers on the current arrays.
		GachaData = new SaveLoadGacha(MySystemData);
		MaterialData = new SaveLoadMaterial(MySystemData);
		RankingData = new SaveLoad_Ranking(MySystemData);

		Library.LogNumber( "InitializeAutoEnd" , 3 );

	}

	/// <summary>
	/// セーブデータがあるか
	/// </summary>
	/// <returns></returns>
	public	static		bool	HasSaveData(){

		// Only reports whether the PlayerPrefs key exists; it does not check that the stored data
		// can be deserialized.
		return		PlayerPrefs.HasKey( SaveSystemData.THIS_TAG )	;

	}
	


	// save game, not need be check is first load ?
	private 	static			void	_SaveSystemData(){

		if( MySystemData.varsion != SaveSystemData.NOW_VERSION ){

			//.cs 参照

		}

		// Stamps the current version on the data before every write, so any loaded save is written
		// back as NOW_VERSION.
		MySystemData.varsion		=	SaveSystemData.NOW_VERSION;

		//save system data
		
		ASerialize.Save<SaveSystemData>( SaveSystemData.THIS_TAG , MySystemData );


	}

	/// <summary>
	/// Writes the data without updating play time; SaveAll adds that step first.
	/// </summary>
	public	static		void	SaveSystem(){

		_SaveSystemData();
	}
	
	public	static		void	SaveAll(){

		// Must run before SaveSystem so the seconds elapsed since the last call are inside the
		// data being written. It works through MaterialData's copy, whose saveDataValLong array is
		// shared with MySystemData.
		MaterialData.AddPlayTime();

		Library.LogNumber( "SaveAll" , 3 );

		SaveSystem();

		Library.LogNumber( "SaveAllEnd" , 3 );

	}
	
	
	/// <summary>
	/// Builds a complete default save and assigns it to MySystemData. It allocates every array and
	/// list, so any helper built before this call still points at the replaced arrays.
	/// </summary>
	public	static		void	_InitializeSaveData()
	{
		
		Library.LogNumber( "_InitializeSaveData" , 3 );
		//------------------------------------------------
		//	Save Data
		//------------------------------------------------
		//load default data
		SaveSystemData save = new SaveSystemData();
		MySystemData		=	save;
		MySystemData.varsion = SaveSystemData.NOW_VERSION;
		
		
		//init string

		MySystemData.name		= Library.getRandomName();
		
		// Fixed length 100 covers the highest SAVE_KIND value (53) with room to spare.
		MySystemData.saveDataVal = new int[100];
		
		// -1 marks that no player id has been assigned yet.
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_ID] = -1;
		
		MySystemData.msgVal = new string[SaveSystemData.MAX_SAVE_MSG_VAL];

		MySystemData.name		= Library.getRandomName();
		
	
		//------------------------------------------------
		//Numberic
		
		MySystemData.saveDataValLong = new long[100];
		


		// Play time starts at -1, so the first AddPlayTime adds its seconds onto -1.
		MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_PLAY_TIME]					= -1;		//play time
		MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_ALL_SCORE]					= 0;		//すこあ
		MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_GOLD]						= 0;		//金
		// A fresh save starts with 3 of the first skill book.
		MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1]				= 3;		//斬撃の書
		
		//------------------------------------------------
		//ランキング情報
		
		MySystemData.Ranking_Top_Id = new long[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Top_Name = new string[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Top_Score = new long[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Top_BattlePower = new long[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Top_Party = new string[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Top_Rank = new long[GameConst.MAX_RANKING_NUM];
		
		
		MySystemData.Ranking_Around_Id = new long[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Around_Name = new string[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Around_Score = new long[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Around_BattlePower = new long[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Around_Party = new string[GameConst.MAX_RANKING_NUM];
		MySystemData.Ranking_Around_Rank = new long[GameConst.MAX_RANKING_NUM];
		
		//------------------------------------------------
		//	無料ガチャの回数
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_FREE_GACHA_NUM] = GameConst.MAX_NORMAL_GACHA;
		
		
		//サウンドの設定
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_BGM] = 100;
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SE] = 50;


		//通知の情報
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_GACHA] = 50;
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_SHUFFLE] = 50;
		
		// The later assignments win: SE stays 50, and both notification settings end at 0, not 50.
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SE] = 50;
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_GACHA] = 0;
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_SHUFFLE] = 0;
		
		// The slime tutorial flag starts at 1 on a fresh save.
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_TUTORIAL_SLIME] = 1;

		//課金クリスタルの数
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_KAKIN_CRISTAL_NUM] = 0;
		//ボス討伐数
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_BOSS_KILL] = 0;
		//クリスタルガチャの現在のポイント
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_CRISTAL_GACHA_NUM] = 0;
		//クリスタルガチャの出した数
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_CRISTAL_GACHA_ALL_NUM] = 0;

		//-----------------------------------------------
		//クリア等の情報
		
		MySystemData.save_stage_level					= new int[ StageDataBaseManager.MAX_ID ];
		MySystemData.save_stage_levelMemory				= new int[ StageDataBaseManager.MAX_ID ];
		MySystemData.save_stage_PlayNum					= new int[ StageDataBaseManager.MAX_ID ];
		MySystemData.saveStageTimer						= new long[ StageDataBaseManager.MAX_ID ];
		
		// Every stage starts at level 1 in both the current and the Memory arrays.
		for( int fo = 0 ; fo < MySystemData.save_stage_level.Length ; fo++ ){
			
			MySystemData.save_stage_level[fo] = 1;//初期はステージにはちょっとかかれている
			MySystemData.save_stage_levelMemory[fo] = 1;
		}
		
		
		
		MySystemData.save_RaidStage						= new List<int>();
		MySystemData.save_RandomStage					=new List<int>();
		
		
		// Room for 30 characters. The skill arrays are 30 by 25, so the character and skill
		// indices used elsewhere must stay below those bounds.
		MySystemData.player_Levels						= new int[ 30 ];
		MySystemData.player_Exps						= new long[ 30 ];
		
		MySystemData.skill_Levels				= new int[ 30 ,25];
		MySystemData.skill_levelsOver					= new int[ 30 , 25  ];
		MySystemData.skill_levelsOverPar				= new int[ 30 , 25  ];
		
		
		
		// Three empty party slots. Get_Party_List and the party loops index this list, so it needs
		// at least GameConst.PARTY_PLAYER_MAX entries.
		MySystemData.party_List				=new List<int>();
		{
			MySystemData.party_List.Add((int)SkillStatusFixingManager.CHARA_KIND.NONE);
			MySystemData.party_List.Add((int)SkillStatusFixingManager.CHARA_KIND.NONE);
			MySystemData.party_List.Add((int)SkillStatusFixingManager.CHARA_KIND.NONE);
		}
		
		
		// Characters 0 to 6 each start with skills 0 and 5 at level 1, matching the ids listed by
		// get_player_Id_List.
		add_skill_Levels(0,0);
		add_skill_Levels(0,5);
		
		add_skill_Levels(1,0);
		add_skill_Levels(1,5);
		
		add_skill_Levels(2,0);
		add_skill_Levels(2,5);
		
		add_skill_Levels(3,0);
		add_skill_Levels(3,5);
		
		add_skill_Levels(4,0);
		add_skill_Levels(4,5);
		
		add_skill_Levels(5,0);
		add_skill_Levels(5,5);
		
		add_skill_Levels(6,0);
		add_skill_Levels(6,5);
		
		// Creates empty special-item lists so GetSpecialItemDataMax reports 0 rather than
		// depending on null.
		MySystemData.InitSpecialItemList();
	}


	//------------------------------------------------
	//	チュートリアル情報の取得
	//------------------------------------------------
	
	public	static		void	SetTutorialFirstHelp( int val ){
		
		// Holds a tutorial step number; TUTORIAL_KIND names the steps 8 and 9.
		MySystemData.saveDataVal[ (int)SAVE_KIND.KIND_TUTORIAL ] = val;
		
	}
	public	static 		int		GetTutorialHelp(){
		
		return MySystemData.saveDataVal[ (int)SAVE_KIND.KIND_TUTORIAL ];
		
	}	
	
	public	static		void	AddLose(  ){
		
		// Counts defeats; it starts at 0 because new int arrays are zero-filled.
		MySystemData.saveDataVal[ (int)SAVE_KIND.KIND_LOSE ] ++;
		
	}	
	
	public	static		int		GetLose(){
		return MySystemData.saveDataVal[ (int)SAVE_KIND.KIND_LOSE ];
	}


	//------------------------------------------------
	//	天下統一関連
	//------------------------------------------------
	
	
	
	//参戦
	public static	List<int>	getRaidStageList(){
		
		return MySystemData.save_RaidStage;
	}
	
	public			static	void	addBossStage( int bossId ){
		
		// Appends without a duplicate check, so the same boss id can appear more than once.
		MySystemData.save_RaidStage.Add( bossId );
	}
	
	public			static	void	removeBossStage( int bossId ){
		
		// List.Remove deletes only the first matching entry and does nothing when the id is
		// absent.
		MySystemData.save_RaidStage.Remove( bossId );
		
	}
	
	//------------------------------------------------
	//	ストーリー情報
	//------------------------------------------------
	
	
	public	static		int		GetStoryProgress(){
		return MySystemData.saveDataVal[ (int)SAVE_KIND.KIND_STORY_PROGRESS ];
	}
	
	public	static		void	AddStoryProgress(){
		
		// Increments the stored value, while SetStoryProgress overwrites it with a STORY_PROGRESS
		// value.
		MySystemData.saveDataVal[ (int)SAVE_KIND.KIND_STORY_PROGRESS ] ++ ;
		
	}
	
	public	static		void	SetStoryProgress( SaveStoryTool.STORY_PROGRESS story  ){
		
		MySystemData.saveDataVal[ (int)SAVE_KIND.KIND_STORY_PROGRESS ] = (int)story  ;
		
	}


	//------------------------------------------------
	//	プレイヤースキルの情報
	//------------------------------------------------
	
	public	static		int		GetSkillBaseLevel( int charaIndex){
		
		// Column 0 of skill_Levels is the base level.
		return		MySystemData.skill_Levels[ charaIndex , 0  ];
		
	}
	
	public	static		int		get_skill_Level( int charaIndex , int skillIndex      ){
		
		return		MySystemData.skill_Levels[ charaIndex , skillIndex  ];
		
	}
	
	public	static		void	set_skill_Levels( int index , int skillIndex  , int level ){
		
		MySystemData.skill_Levels[ index , skillIndex ] = level;
		
	}	
	
	public	static		void	add_skill_Levels( int index , int skillIndex ){
		
		MySystemData.skill_Levels[ index , skillIndex ] ++;
		
	}
	
	public	static		int		GetSkillAwakening(int index , int skillIndex){

		return		MySystemData.skill_levelsOver[ index , skillIndex ];

	}

	/// <summary>
	/// Returns point plus a random extra in [0, point), where point shrinks as awakening grows.
	/// </summary>
	public	static		int		CalculationAddSkillAwakeningPoint( int index , int skillIndex ){

		// Awakening 0 gives point 50 and a result of 50 to 99. Awakening 3 gives point 20 and a
		// result of 20 to 39. From awakening 99 up, point is 0 and the result is 0.
		int	point				= ( 100 / ( GetSkillAwakening( index , skillIndex ) + 2  )  );
		return	point + UnityEngine.Random.Range( 0 ,  point );

	}
	
	/// <summary>
	/// Delegates to GetSkillNextMoney, so the cost depends only on the stored level and the skill
	/// index.
	/// </summary>
	public	static		int		getSkillLevelUpMoney( int charaIndex , int skillIndex){
		

			
		int	resultMoney												= GetSkillNextMoney(charaIndex , skillIndex ) ;
			
		return	resultMoney;
		
	}
	
	/// <summary>
	/// Uses the base skill (index 0). It fails when the level has reached the cap from
	/// GetSkillMaxLevel, or when gold is below the cost.
	/// </summary>
	public	static		bool	IsOkSkillLevelUp( int charaIndex ){
		
		int	level																= get_skill_Level( charaIndex , 0);
		
		int	need																= getSkillLevelUpMoney( charaIndex , 0);
		
		int	maxLevel															= GetSkillMaxLevel( charaIndex , 0);
		
		if(	level			>=	maxLevel	||	MaterialData.getGold()	<	need	){
			
			return	false;
			
		}
		
		return	true;
		
	}
	
	/// <summary>
	/// Returns false unconditionally.
	/// </summary>
	public	static		bool	IsChurchOk(  ){
		

		
			
		return	false;
		
	}
	
	

	/// <summary>
	/// Always returns a new list of the seven ids 0 to 6, the same characters seeded with skills in
	/// _InitializeSaveData.
	/// </summary>
	public	static		List<int>	get_player_Id_List(){
		List<int> player_id_List = new List<int>();
		
		player_id_List.Add(0);
		player_id_List.Add(1);
		player_id_List.Add(2);
		player_id_List.Add(3);
		player_id_List.Add(4);
		player_id_List.Add(5);
		player_id_List.Add(6);
		
		return player_id_List;
	}

	//------------------------------
	public	static		int		Get_Party_List( int index ){

		// No range check is made; index must be below party_List.Count, which is 3 on a fresh
		// save.
		return	MySystemData.party_List[index];
		
	}
	
	public	static		void		set_party_List( int index , int id ){
		MySystemData.party_List[index] = id;
	}


	//------------------------------------------------
	//	プレイヤーの攻撃力出力計算
	//------------------------------------------------
		
	public static float GetPlayerAttakPar(SkillStatusFixingManager.CHARA_KIND index)
	{
		// Turns the level-based power into a fraction. For example, a level power of 50 gives 0.5,
		// meaning +50% of base.
		float level = GetPlayerLevelPower(index);
		
		return level / 100f;
	}

	//神器に関係する攻撃力の計算
	public static float AddSpecialItemAttack(float val,SkillStatusFixingManager.CHARA_KIND index)
	{
		// Scales val by the percent returned for this character, so the result is the bonus alone,
		// not val plus the bonus.
		return val * GameManager.getInstance().specialItemDataBase.GetAddPower((int)index) / 100f;
		
	}
	
	//レベルに関する攻撃力計算
	public static int GetPlayerLevelPower(SkillStatusFixingManager.CHARA_KIND index)
	{
		// Linear in character level: level times GameConst.LEVEL_POWERUP.
		int level = MySystemData.player_Levels[ (int)index ] * GameConst.LEVEL_POWERUP;
		return	level;
	}
	
	/// <summary>
	/// Base 15, plus 0.1 per level, plus 0.5 per full ten levels. Level 25 gives 15 + 2.5 + 1.0 =
	/// 18.5.
	/// </summary>
	public	static		float		GetPlayerLevelHP( SkillStatusFixingManager.CHARA_KIND kind ){
		
		float power = 15;
		
		int	plyLevel = MySystemData.player_Levels[ (int)kind ];
		
		power += plyLevel * 0.1f;
		
		int	levelUp = plyLevel / 10;
		
		if(levelUp >= 1){
			power += levelUp * 0.5f;
		}
		
		return	power;
	}
	
	
	/// <summary>
	/// The level HP plus the flat HP bonus that the special-item database returns for this
	/// character.
	/// </summary>
	public	static		float		GetPlayerHP( SkillStatusFixingManager.CHARA_KIND kind ){


		float power = GetPlayerLevelHP(kind);
		
		power += GameManager.getInstance().specialItemDataBase.GetAddHp((int)kind);
		
		return power;
	}
	




	//------------------------------------------------
	//	最終スキル攻撃力の出力計算
	//------------------------------------------------
	public	static		int		GetSkillUIDamage( int skillIndex , SkillStatusFixingManager.CHARA_KIND charaKind	 ){
		
		// Looks up the character's base power for this skill and runs it through the same formula
		// GetSkillDamageToBasePower uses.
		SkillFixingBase	baseSkill	= SkillStatusFixingManager.getInstance().getSkillData( charaKind );
		
		int	basePower											= baseSkill.getSkillPower( skillIndex );
		
		return GetSkillDamageToBasePower( basePower , skillIndex , charaKind );
	}
	
	
	/// <summary>
	/// Adds the level and awakening bonus, then the character-level percent of base, then the
	/// special-item bonus. The steps run in this order and each integer step truncates.
	/// </summary>
	public	static		int		GetSkillDamageToBasePower(  int basePower , int skillIndex , SkillStatusFixingManager.CHARA_KIND charaKind ){
		
		int power= basePower;
		
		power += GetSkillLevelAddPower (basePower ,  charaKind , skillIndex );
		
		power += (int)(		basePower * GetPlayerAttakPar (charaKind)					);
		
		// The special-item percent applies to the running total rather than to basePower, so the
		// earlier bonuses are scaled too.
		power += (int)(AddSpecialItemAttack ( power , charaKind)   );

		return power;
		
	}
	
	/// <summary>
	/// Awakening is computed from the level bonus rather than from the base power, so when the
	/// level bonus is 0 awakening adds nothing here.
	/// </summary>
	private static		int		GetSkillLevelAddPower( int power , SkillStatusFixingManager.CHARA_KIND index , int skillIndex ){
		
		int lvPower = GetSkillLevelPower(power , index);
		
		lvPower += GetAwakeningPower( lvPower , index , skillIndex );

		return	lvPower;
	}
	
	public	static			int		GetSkillLevelPower( int power , SkillStatusFixingManager.CHARA_KIND index ){
		int level		=0;
		
		// Uses base level minus 1, so base levels 0 and 1 add nothing. Base level 3 adds power * 2
		// * SKILL_LEVEL_POWER / 100, using integer division.
		int skillLevel = get_skill_Level( (int)index , 0) - 1;
		if(skillLevel >= 1){
			level += (power * skillLevel * GameConst.SKILL_LEVEL_POWER / 100);
		}
		
		return	level;
	}
	
	public	static			int		GetAwakeningPower( int power , SkillStatusFixingManager.CHARA_KIND index , int skillIndex  ){
		int level		=0;
		
		int skillLevel = GetSkillAwakening( (int)index , skillIndex );


		// Integer arithmetic: power * awakening * SKILL_AWAKENING_POWER / 100, truncated toward
		// zero.
		level = power * skillLevel * GameConst.SKILL_AWAKENING_POWER / 100;

		return	level;
	}
	
	//次にステージアップしたときに必要なお金
	public	static		int		GetSkillNextMoney(int index , int skillIndex ){
		
		// Cost is 10000 * level squared * (skillIndex + 1). For example, level 3 on skill 0 costs
		// 10000 * 9 * 1 = 90000, and level 0 costs 0.
		int level = MySystemData.skill_Levels[ index , skillIndex ];
		
		skillIndex++;

		int	val	= 10000 * (level * level) * (skillIndex);
		return val;
	}
	
	
	//スキルポイント追加されたときの数値。
	public static		int		AddSkillAwakeningPar( int index , int skillIndex , int skillVal = 100 ){
		
		// Adds progress and handles at most one 100 crossing per call. It returns 0 if there was
		// no crossing, 1 if the skill was unlocked, and 2 if awakening went up by one.
		MySystemData.skill_levelsOverPar[ index , skillIndex ] += skillVal;
		
		// Only one 100 is subtracted. For example, 80 + 100 gives 180 and leaves 80, but 80 + 250
		// leaves 230 until the next call.
		if( MySystemData.skill_levelsOverPar[ index , skillIndex ] >= 100  ){
			
			MySystemData.skill_levelsOverPar[ index , skillIndex ] -= 100 ;
			
			//その技がレベル0ならば
			if( get_skill_Level( index , skillIndex ) == 0 ){
				
				
				//技を初めて入手したポーズを作るために戻す

				add_skill_Levels( index , skillIndex );
				// A skill still at level 0 is unlocked to level 1 by this crossing, and its
				// awakening count is not raised.
				return 1;
			}
			
			
			//覚醒枠に入る数値を１個足す処理
			MySystemData.skill_levelsOver[ index , skillIndex ] += 1;

			// The skill already existed, so the crossing becomes one more awakening step.
			return 2;
			
		}
		
		
		return 0;
	}
	
	public	static		int		GetSkillAwakeningPar(int index , int skillIndex ){
		
		return	MySystemData.skill_levelsOverPar[ index , skillIndex ];
	}
	
	//レベルの最大出力
	public static		int		GetSkillMaxLevel(int chara , int skillIndex){
		
		// The cap grows by one for every GameConst.SKILL_MAX_LEVEL_VAL character levels above
		// SKILL_MAX_LEVEL_FIRST. It depends only on the character, not on skillIndex.
		int		maxLevel													= MySystemData.player_Levels[chara] / GameConst.SKILL_MAX_LEVEL_VAL	+GameConst.SKILL_MAX_LEVEL_FIRST;

		return	maxLevel;
	}




	//レベルが上がるか？
	public	static		bool	IsOkCharaLevelUp(){

		// Reports true as soon as any party member's base skill can be levelled with current gold.
		// NONE slots, locked skills and skills at the cap are skipped.
		for(int i = 0 ; i < GameConst.PARTY_PLAYER_MAX ; i++){
			
			int	charaId			=	Get_Party_List(i);
			
			if( charaId == (int)SkillStatusFixingManager.CHARA_KIND.NONE){
				continue;
			}
			
			// The bound of 1 limits this check to the base skill, index 0.
			for( int S = 0 ; S < 1 ; S++ ){
				
				int   level																= MySystemData.skill_Levels[charaId,S];
				
				if( level == 0		){
					continue;
				}
				

				int		maxLevel													= GetSkillMaxLevel(charaId,S);
				
				if( level >= maxLevel	){
					continue;
				}
				
				int   money																= getSkillLevelUpMoney(charaId,S);
				
				// A cost of 0 only arises at level 0, which the earlier check already skips.
				if( money == 0		){
					continue;
				}
				
				
				if( MaterialData.getGold() >= money	){
					
					return	true;
					
				}
				
				
			}
			
		}

		return		false;
	}



	#region BattlePoint関係

	/// <summary>
	/// Sums a score for each filled party slot. The score is the skill power, scaled by the attack
	/// factor, level and awakening, times 90% of the character's HP, plus a flat special-item
	/// damage bonus.
	/// </summary>
	public static long CalculationBattlePoint(){
		
		long BattlePoint = 0;
		
		for(int i = 0 ; i < GameConst.PARTY_PLAYER_MAX ; i++){
			
			//使用しているキャラのIDのみ取得
			int	charaId			=	Get_Party_List(i);
			
			if( charaId == (int)SkillStatusFixingManager.CHARA_KIND.NONE){
				continue;
			}
			
			SkillStatusFixingManager.CHARA_KIND kind = (SkillStatusFixingManager.CHARA_KIND)charaId;
			
			
			//プレイヤーの攻撃力を取得

			float resultPlayerPower			= GetPlayerAttakPar( kind  )  + 1f;
			// The factor starts at 1 plus the level attack fraction, then grows by the
			// special-item percent of itself.
			resultPlayerPower				+= AddSpecialItemAttack(resultPlayerPower , kind);
			
			float power						= 0;
			
			for(int S = 0 ; S < GameConst.MAX_SKILLNUM ; S++ ){
				
				int   level		= MySystemData.skill_Levels[charaId,S];
				
				float temp = 0;
				
				//レベルの計算
				if( level >= 1		){
					// An unlocked skill contributes 3.5 times the factor, raised by level *
					// SKILL_LEVEL_POWER percent. Level 0 leaves temp at 0.
					temp			= resultPlayerPower * 3.5f;
					temp			+= (temp * level * GameConst.SKILL_LEVEL_POWER  / 100f);
				}
				
				int	skillLevel																= GetSkillAwakening( charaId , S );
				
				if(skillLevel >= 1){
					// Awakening multiplies the level-scaled value, so it only counts for skills
					// whose level is at least 1.
					temp	+= (temp * skillLevel * GameConst.SKILL_AWAKENING_POWER / 100f);
				}
				
				power += temp;
				
			}
			//神器ボーナスを追加
			int SpecialItemBonus = GameManager.getInstance().specialItemDataBase.GetAddDamage()[charaId];
			
			// 90% of the HP from GetPlayerHP, used as a multiplier on the summed skill power.
			float SumForce = GetPlayerHP( (SkillStatusFixingManager.CHARA_KIND)charaId) * 90f / 100f;
			
			// Truncated to long per character before adding, so any fractional part is dropped for
			// each member.
			BattlePoint +=  (long)(power * SumForce + SpecialItemBonus);
		}
		
		return BattlePoint;
	}
	#endregion


	//-------------------------------------
	//ユーザー関連
	//-------------------------------------
	public static string	GetUserName(  ){

		return SaveLoad.MySystemData.name;
	}

	public	static		void		SetUserName( string name ){

		MySystemData.name = name;

	}


	#region	tick time

	/// <summary>
	/// Whole minutes between the stored tick and now, truncated. For example, 90.9 minutes returns
	/// 90.
	/// </summary>
	public static int	getelapsedSpanTime( long tick ){


		System.DateTime	dateTime2							=	System.DateTime.Now;
		

		System.TimeSpan	timeSpan2			=	new System.TimeSpan( tick  );
	
		//時間差分を取得する
		long	toTick					= dateTime2.Ticks - tick;
		System.TimeSpan	span						= new System.TimeSpan( toTick );

		return	(int)span.TotalMinutes;
	}

	
	//現在時刻のTick値を返す
	public	static		long	getNowTime(  ){
		
		// Every timer in this file stores DateTime.Now ticks, so all elapsed-time checks are in
		// local time.
		System.DateTime	dateTime2							=	System.DateTime.Now;
		
		return	dateTime2.Ticks;
	}
	
	/// <summary>
	/// Now minus the stored tick. A tick of 0 yields the time since year 1, which is large enough
	/// to pass any threshold.
	/// </summary>
	public	static		System.TimeSpan	GetTimeSpan( long tick ){
		

		System.DateTime	dateTime2							=	System.DateTime.Now;
	
		System.DateTime	dateTime							=	new System.DateTime( tick );
	
		//時間差分を取得する
		long	toTick					= dateTime2.Ticks - tick;
		System.TimeSpan	span						= new System.TimeSpan( toTick );

		return	span;
		
	}

	/// <summary>
	/// Uses minute mode with GameConst.LEVEL_RESET_RANDOMSTAGE_MINUTE; the hour argument of 0 is
	/// ignored.
	/// </summary>
	public static bool IsOK_ResetSpecialShuffle(){
		
		if(CheckResetTime((int)SAVE_LONG_KIND.KIND_LONG_RANDOM_TIMER,0,GameConst.LEVEL_RESET_RANDOMSTAGE_MINUTE))
		{
			return true;
		}
		
		return false;
		
	}

	/// <summary>
	/// kind is a SAVE_LONG_KIND position. A MinuteCheck of -1 switches to comparing whole hours
	/// against hourCheck.
	/// </summary>
	public	static		bool	CheckResetTime(	int kind , int hourCheck , int MinuteCheck = -1	){

		long toTick = MySystemData.saveDataValLong[kind];
		
		// 0 means the timer was never set, which counts as ready.
		if(toTick == 0)
		{
			return true;
		}
		
		System.TimeSpan	span		=	GetTimeSpan(toTick);

		if(MinuteCheck != -1)
		{
			// Whole units are compared. A tick 90 minutes old passes a 60-minute check, but in
			// hour mode TotalHours 1.5 truncates to 1 and fails a 2-hour check.
			int	th							= (int)span.TotalMinutes;

			if(th >= MinuteCheck)
			{
				return true;
			}

		}
		else{

			int	th							= (int)span.TotalHours;
			
			if(th >= hourCheck)
			{
				return true;
			}

		}
		return false;
	}

	/// <summary>
	/// Restarts the timer in slot kind from the current local time.
	/// </summary>
	public		static	void	NowTimeSetting( int kind  ){
		
		//時タイマー
		System.DateTime	dateTime			=	System.DateTime.Now;
		
		MySystemData.saveDataValLong[kind]		= dateTime.Ticks;
	}


	/// <summary>
	/// True for an unset timer, or when the stored time falls on a different local calendar date
	/// from today. It is also true when a full day has elapsed.
	/// </summary>
	public	static		bool	IsOneDayCheck(SaveLoad.SAVE_LONG_KIND timeKind){

		long tick		= MySystemData.saveDataValLong[(int)timeKind];
		
		if(tick == 0)
		{
			return true;
		}

		System.DateTime	dt	=	new System.DateTime(tick);
		
		//現在と比べて
		System.DateTime	dateTime			=	System.DateTime.Now;
		
		// Compares dates, not 24-hour spans, so a timer set at 23:59 is ready again at 00:00.
		if(dt.Date != dateTime.Date)
		{
			return true;
		}
		
		System.TimeSpan	rt		=	getRestTimeSpan((int)timeKind);

		if(rt.Days >= 1)
		{
			return true;
		}

		return false;
		
	}

	/// <summary>
	/// Same subtraction as GetTimeSpan, but it reads the tick from slot kind itself.
	/// </summary>
	public	static					System.TimeSpan			getRestTimeSpan(int kind){
	
		//現在と比べて
		System.DateTime	dateTime			=	System.DateTime.Now;
		
		
		long	toTickNext					= dateTime.Ticks - MySystemData.saveDataValLong[kind];
		System.TimeSpan	span						= new System.TimeSpan( toTickNext );
		
		
		return	span;
		
	}

	#endregion


}


/// <summary>
/// Holds a copy of the struct whose saveDataVal and saveDataValLong arrays are the same ones
/// SaveLoad reads. Its writes and SaveLoad.CheckResetTime therefore see the same values.
/// </summary>
public	class	SaveLoadGacha
{
	private		SaveSystemData	MySystemData;

	
	public	SaveLoadGacha( SaveSystemData data ){
		
		MySystemData	=	data;
		
		
	}
	
	/// <summary>
	/// Grants at most one free gacha charge per loop pass. It stops at GameConst.MAX_NORMAL_GACHA
	/// charges or when the timer has not yet reached GameConst.GACHA_HOUR hours.
	/// </summary>
	public	void	UpdateFreeGachaNUM(){
		
		
		//10回溜めるとカウントしない
		for(int i = 0 ; i < GameConst.MAX_NORMAL_GACHA ; i++){
			if(MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM] >= GameConst.MAX_NORMAL_GACHA)
			{
				break;
			}
			
			if(SaveLoad.CheckResetTime((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER,GameConst.GACHA_HOUR , -1))
			{							
				MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM]++;								
				// The timer moves forward by one hour per granted charge. An unset timer of 0
				// becomes one hour past year 1, which still passes the check, so the count fills
				// to the maximum in a single call.
				MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER]+= TimeSpan.TicksPerHour;
			}
			else
			{
				break;
			}
			
		}
	}
	
	public	int	GetFreeGachaNum(){
		
		return MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM];
	}
	
	/// <summary>
	/// True when at least one free charge is stored.
	/// </summary>
	public	bool	IsFreeGachaOk(){
		
		if( MySystemData.saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM ] >= 1){
			
			return	true;
			
		}
		
		return	false;
	}
	
	public	bool	IsMaxFreeGachaOk(){
		
		if( MySystemData.saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM ] >= GameConst.MAX_NORMAL_GACHA){
			
			return	true;
			
		}
		
		return	false;
	}

	
	/// <summary>
	/// Spends all free charges, then recomputes recovery and writes the save immediately.
	/// </summary>
	public	void	ResetFreeGachaNum(){
		
		// Starting from a full count, the timer restarts now, so recovery time begins at use. A
		// partial count keeps its older timer, and hours already elapsed may grant charges back at
		// once.
		if( MySystemData.saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM ]    == GameConst.MAX_NORMAL_GACHA ){
			
			//時間設定
			SaveLoad.NowTimeSetting((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER);
			
		}
		
		MySystemData.saveDataVal[ (int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM ] = 0;
		UpdateFreeGachaNUM();//回復スピード
		
		
		// Calls SaveAll, which also folds elapsed play time in through MaterialData, so that must
		// already be initialized.
		SaveLoad.SaveAll();
		
		return;
	}

}

/// <summary>
/// Reads its login timer through SaveLoad's static data rather than through its own copy of the
/// struct.
/// </summary>
public	class	SaveLoadLogInBonus
{
	private		SaveSystemData	MySystemData;
	
	
	public	SaveLoadLogInBonus( SaveSystemData data ){
		
		MySystemData	=	data;
		
		
	}

	public bool IsGetBonus(){

		// True once per local calendar day, or whenever the login timer is unset.
		return SaveLoad.IsOneDayCheck( SaveLoad.SAVE_LONG_KIND.KIND_LONG_LOGIN_BONUS );

	}

}

//あまり難しいことをさせないで、実行する（難しいことをさせるとリークの原因）


public	class	SaveLoadMaterial
{
	/// <summary>
	/// Copy of the struct sharing its arrays with SaveLoad.MySystemData. Gold, crystal, skill-book
	/// and timer writes land in the data that SaveSystem writes out.
	/// </summary>
	private		SaveSystemData	MySystemData;

	public	const	int		STAGE_RESET_CRISTAL = 1;

	/// <summary>
	/// Start of the current play-time interval. It is set at construction and moved forward by each
	/// AddPlayTime.
	/// </summary>
	private		long		_gameStartTime;

	public	SaveLoadMaterial( SaveSystemData data ){
		
		MySystemData	=	data;
		

		_gameStartTime = SaveLoad.getNowTime();
	}



	public long getGold(){

		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD  ];
	
	}

	/// <summary>
	/// Display value only: ItemManager's AllMoney is subtracted and the stored gold is left
	/// unchanged.
	/// </summary>
	public string GetShowGold(){
		
		return (SaveLoad.MaterialData.getGold() - ItemManager.getInstance().AllMoney).ToString();
	}

	public	long	addGold( long point  ){

		MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD  ] += point;

		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD  ];

	}

	/// <summary>
	/// Clamps at 0, so removing more gold than is stored leaves exactly 0.
	/// </summary>
	public	long	delGold( long point  ){
		
		MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD  ] -= point;
		
		if( MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD  ] <= 0 )
		{
			MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD  ] = 0;
		}
		
		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD  ];
		
	}
	
	 //クリア数に応じて取得金額を増やしていく
	public long CalculationAddGold(long gold,int division = 1000,  bool debugLog = false)
	{
		
		// The special-item money percent applies first, then a bonus scaled by clear count. For
		// example, 1000 with 10% becomes 1100, and 50 clears over 1000 adds 1100 * 50 / 1000 = 55,
		// giving 1155.
		gold += (int)(gold * GameManager.getInstance().specialItemDataBase.GetMoneyUp() / 100f);
		
		int resultClearNum	= GameManager.getInstance().stageDataSaveLoad.GetClearStageNum();
		gold		+= gold * resultClearNum / division;
		
		return gold;

	}

	//スキルの獲得
	public long GetSkillBock(int type){

		// type 0 to 4 selects BOCK1 to BOCK5 by offset from BOCK1.
		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1 + type ];

	}

	public bool IsHaveSkillBock(){


		// Scans the five consecutive book slots and returns true at the first one holding at least
		// one book.
		for(int i = 0 ; i < 5 ; i++){

			if(MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1 + i ] >= 1)
			{
				return true;
			}
		}


		return false;
	}

	public void AddSkillBock(int type,long point){

		MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1 + type ] += point;

	}

	//クリスタル情報を取得
	public long GetCristal(){

		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_CRISTAL ];

	}

	/// <summary>
	/// Display value only: ItemManager's AllCristal is subtracted and the stored crystal is left
	/// unchanged.
	/// </summary>
	public string GetShowCristal(){
		
		return ( GetCristal() - ItemManager.getInstance().AllCristal).ToString();
	}

	public long AddCristal(long point){

		MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_CRISTAL ] += point;
		
		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_CRISTAL ];

	}

	#region	timeOver
	
	public void SetMovieShowTime()
	{
		System.DateTime	dateTime			=	System.DateTime.Now;
		MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_MOVIE_SHOW_TIMER]		= dateTime.Ticks;
	}

	/// <summary>
	/// True once an hour has passed since SetMovieShowTime. An unset timer of 0 counts as ready
	/// because the span is measured from year 1.
	/// </summary>
	public bool IsMovieShow(){

		if(SaveLoad.GetTimeSpan(MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_MOVIE_SHOW_TIMER]).TotalHours >= 1)
		{
			return true;
		}


		return false;
	}
	
	
	public void AddPlayTime(){
		
		// Adds whole seconds since the last call and truncates the fraction. It then restarts the
		// interval, so repeated calls do not count the same time twice.
		MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_PLAY_TIME  ] += (long)SaveLoad.GetTimeSpan(_gameStartTime).TotalSeconds;

		_gameStartTime = SaveLoad.getNowTime();

	}	
	
	public long GetPlayTime(){
		
		//注：AddPlayTime() を呼ばないと秒数はわからない
		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_PLAY_TIME  ];	
	}	
	
	//スコアを取得
	public void AddScore( long score ){
		
		MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_ALL_SCORE  ] += score;
		
	}
	
	public long GetScore(){
		
		return MySystemData.saveDataValLong[ (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_ALL_SCORE  ];
	}
	
	/// <summary>
	/// True once per local calendar day after SettingRankingPresentTimer, or whenever the timer was
	/// never set.
	/// </summary>
	public bool IsRankingPresent(){
		
		return SaveLoad.IsOneDayCheck(SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_PRESENT_GET_TIMER);
		
	}
	
	/// <summary>
	/// Stamps the current local time, which starts the daily wait checked by IsRankingPresent.
	/// </summary>
	public void SettingRankingPresentTimer	(	){
		
		
		//設定時刻
		System.DateTime	datetime = System.DateTime.Now;
		
		MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_PRESENT_GET_TIMER] =datetime.Ticks;
	}
	#endregion
	
}
