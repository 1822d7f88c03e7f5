/*
 * Runs the game's scene state machine and owns the long-lived subsystems. Start builds the save,
 * victory, story, ads and web-ranking helpers and hooks the title's end to the home screen, while
 * Update does per-frame work only for the first, title and victory scenes. GoHome and
 * GoToStageSetting switch between the home and battle objects and set the scene.
 * InitMaterialAndGoHome tears a battle down and puts the scene back to FIRST_SCENE, so the next
 * Update returns home. When the app is paused or quit it queues local notifications for the quest
 * reshuffle and the free gacha, and it cancels them on resume.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameManager : MonoBehaviour {

	public enum GAME_SCENE: int{
		FIRST_SCENE = 0,
		TITLE_SCENE = 1,

		STAGE_SELECT,
		STAGE_SETTING_SCENE,
		BATTLE_SCENE,
		BOSS_FIRST,
		BOSS_SCENE,

		VICTORY_SCENE,
		GAMEOVER_SCENE
	}

	private static GameManager main;

	[SerializeField] private HomeManager homeManager;
	[SerializeField] private BattleManager battleManager;

	/// <summary>
	/// Starts at default(GAME_SCENE), which is FIRST_SCENE (0), so the first Update runs the title
	/// or home setup branch.
	/// </summary>
	private GAME_SCENE _scene;

	public SpecialItemDataBase specialItemDataBase { get; private set;}
	public CharaStatusSaveData charaStatusSaveData { get; private set;}

	public StageDataSaveLoad		stageDataSaveLoad{ get; private set;}
	public StoryManager		_storyManager{ get; private set;}

	public AdMobManager		AdMobManagerBase{ get; private set;}
	public AdsManager		AdsManagerData{get; private set;}
	public VictoryManager	VictoryManagerBase{ get; private set;}
	public VictoryManager_DarkKing VictoryManager_DarkKingBase {get; private set;}

	private TitleManager _titleManager;

	public System.Action OnHomeIn;
	public System.Action<GameManager.GAME_SCENE> OnSceneChange;
	/// <summary>
	/// Chooses which victory manager handles StartVictory, NormalGameOver and the VICTORY_SCENE
	/// update.
	/// </summary>
	public bool IsDarkKingVictory = false;

	/// <summary>
	/// Stays true until the title ends, and decides whether FIRST_SCENE goes through the title or
	/// straight home.
	/// </summary>
	private bool isTitle = true;

	// Use this for initialization
	void Start () {
		main = this;

		// Both scene roots start hidden; GoHome or GoToStageSetting turns on the one that is
		// needed.
		homeManager.gameObject.SetActive (false);
		battleManager.gameObject.SetActive (false);

		// SaveLoad is set up first because the helpers built below read SaveLoad.MySystemData.
		SaveLoad.InitializeAuto ();
	

		FadeMove.main.blackOut ();
		stageDataSaveLoad = new StageDataSaveLoad (battleManager ,SaveLoad.MySystemData);
		// VictoryManagerBase must exist before StoryManager is built, because StoryManager's
		// constructor subscribes to VictoryManagerBase.OnBattleVictory and would hit a null
		// reference otherwise.
		VictoryManagerBase = new VictoryManager (this);
		VictoryManager_DarkKingBase = new VictoryManager_DarkKing (this);

		specialItemDataBase = new SpecialItemDataBase ();
		charaStatusSaveData = new CharaStatusSaveData (SaveLoad.MySystemData);
		_storyManager = new StoryManager (this);
		AdMobManagerBase = new AdMobManager ();
		AdsManagerData = new AdsManager ();

		UniLocalNotification.Initialize ();
		// Clears notifications queued by the last pause or quit, since the app is now running.
		UniLocalNotification.CancelAll ();

		_webApi = new WebApi (this);

		_titleManager = new TitleManager ();
		// When the title finishes, this leaves TITLE_SCENE, marks the title as done and opens the
		// home UI, the steps GoHome(true) skipped.
		_titleManager.OnTitleEnd += () => {
			SetScene(GAME_SCENE.STAGE_SELECT);
			isTitle = false;
			FirstHomeOpen();
		};
	}

	/// <summary>
	/// Gets the manager.
	/// </summary>
	/// <returns>The manager.</returns>
	static public GameManager getInstance()
	{
		return GameManager.main;
	}


	// Update is called once per frame
	void Update () {
		// Only FIRST_SCENE, TITLE_SCENE and VICTORY_SCENE do work each frame; the other scenes are
		// driven by events and calls.
		switch (_scene) {
		case GAME_SCENE.FIRST_SCENE:
			
			// GoHome sets STAGE_SELECT, so this branch runs once each time the scene is set to
			// FIRST_SCENE; on the title path SetScene(TITLE_SCENE) then overrides that right away.
			if (isTitle) {
				GoHome (true);

				FadeMove.main.OutFade ();
				SetScene (GAME_SCENE.TITLE_SCENE);
				_titleManager.TitleStartSetting ();
			} else {
				GoHome ();
			}
			break;


		case GAME_SCENE.TITLE_SCENE:
			_titleManager.UpdateTitle ();
			break;

		case GAME_SCENE.STAGE_SETTING_SCENE:
			break;

		case GAME_SCENE.STAGE_SELECT:
			break;

		case GAME_SCENE.BATTLE_SCENE:
			break;
		case GAME_SCENE.BOSS_SCENE:
			break;

		case GAME_SCENE.VICTORY_SCENE:
			if (IsDarkKingVictory) {
				VictoryManager_DarkKingBase.VictoryMove ();
			} else {
				VictoryManagerBase.VictoryMove ();
			}
		
			break;
		case GAME_SCENE.GAMEOVER_SCENE: 
			break;
		}
	}


	//---ゲームのシーンを管理する----
	public void SetScene(GAME_SCENE sc)
	{
		_scene = sc;
		// Listeners are told on every SetScene call, even a repeat of the same scene; direct
		// writes to _scene such as the one in InitMaterialAndGoHome do not notify them.
		if (OnSceneChange != null) {
			OnSceneChange.Invoke (sc);
		}

	}


	public GAME_SCENE getScene()
	{
		return _scene;
	}

	//現状戦闘中か
	public bool IsBattleScene()
	{
		// BOSS_FIRST does not count as battle here, only BATTLE_SCENE and BOSS_SCENE.
		if (GameManager.getInstance ().getScene () == GameManager.GAME_SCENE.BATTLE_SCENE
			|| GameManager.getInstance ().getScene () == GameManager.GAME_SCENE.BOSS_SCENE) {
			return true;
		}
		return false;
	}

	//戦闘以外で操作無効の全てのシーン
	public bool isGameStop()
	{
		// The listed scenes always stop input; BATTLE_SCENE, BOSS_FIRST and BOSS_SCENE stop it
		// only while the story UI is open.
		if (_scene == GAME_SCENE.FIRST_SCENE
			|| _scene == GAME_SCENE.TITLE_SCENE
			|| _scene == GAME_SCENE.STAGE_SETTING_SCENE
			|| _scene == GAME_SCENE.STAGE_SELECT
			|| _scene == GAME_SCENE.GAMEOVER_SCENE
			|| _scene == GAME_SCENE.VICTORY_SCENE
		) {
			return true;
		}

		if (UIManager.getInstance ().is_UI_Open (UIEnum.UI_TYPE.UI_STORY)) {
			return true;
		} 
		return false;
	}


	public BattleManager GetBattleManager()
	{
		return battleManager;
	}


	public void StartVictory()
	{
		if (IsDarkKingVictory) {
			VictoryManager_DarkKingBase.StartVictory ();
		} else {
			VictoryManagerBase.StartVictory ();
		}
	}

	public void NormalGameOver()
	{
		if (IsDarkKingVictory) {
			VictoryManager_DarkKingBase.NormalGameOver ();
		} else {
			VictoryManagerBase.NormalGameOver ();
		}
	}



	/// <summary>
	/// Ends the player's battle state, restores the device sleep setting and a time scale of 1,
	/// swaps to the home object and sets STAGE_SELECT.
	/// </summary>
	private void GoHome(bool isTitle =false)
	{
		PlayerManager.GetInstance ().BattleEnd ();

		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Library.timeScaleChange(1.0f);
		homeManager.gameObject.SetActive (true);
		battleManager.gameObject.SetActive (false);
		homeManager.HomeIsOpenTitleOrHome ();
		SaveLoad.GachaData.UpdateFreeGachaNUM ();

		SetScene (GAME_SCENE.STAGE_SELECT);

		// On the title path the fade-in and home UI wait for the OnTitleEnd handler instead.
		if (!isTitle) {
			FadeMove.main.OutFade ();
			FirstHomeOpen ();
		}
	}

	private void FirstHomeOpen()
	{
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
		if (OnHomeIn != null) {
			OnHomeIn.Invoke ();
		}
	}


	/// <summary>
	/// Enters battle: resets the map mode and camera, shows the party, swaps to the battle object,
	/// then starts the battle and the coroutine that loads the stage's enemies.
	/// </summary>
	public void GoToStageSetting()
	{
		SetScene (GAME_SCENE.STAGE_SETTING_SCENE);

		PlayerManagerMap.GetInstance ().OffMapMode ();
		CameraManager.getInstance ().setCameraPoint(new Vector3(0, 0, 0));
		PlayerManagerMap.GetInstance ().OffMapMode ();
		// The party was hidden when it went into the quest building.
		PlayerManager.GetInstance ().DisplayCharacter (true);

		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_HOME);
		UI_HOME.main.ChangeBattleMode (true);

		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_BATTLE);
		homeManager.gameObject.SetActive (false);
		// The battle object is made active before StartBattle and before its objects are searched
		// for the render camera.
		battleManager.gameObject.SetActive (true);

		battleManager.StartBattle ();
		_storyManager.StoryBattleSetting ();

		// Passes the first battle object that casts to RenderCameraManager; if there is none, Find
		// returns the default and null is passed.
		PlayerManager.GetInstance().SettingRenderCamera((RenderCameraManager)battleManager.GetBattleObjs().Find(x=>x as RenderCameraManager));

		FadeMove.main.OutFade ();
		UI_Battle.main.setBattleManager (battleManager);
		// The coroutine spreads over later frames, so the player and hit setup below runs before
		// the enemy data is assigned.
		this.StartCoroutine (stageStartMove ());

		PlayerManager.GetInstance().attackTargetInit();
		PlayerManager.GetInstance().BattleStart();
		HitManager.GetInstance().HitFirstSetting();

		//ここがチュートリアル!
		if (SaveLoad.GetTutorialHelp() == 2) {
			SaveLoad.SetTutorialFirstHelp (E_TUTORIAL_HELP_TYPE.BATTLE_TOUCH);
			DialogManager.GetInstance ().createDialog (null, "发动攻击吧！"
				, "终于该做任务了！\n要做的事很简单!点击想要攻击的敌人即可！\n之后角色会自动进攻的！\n带有剑图标的家伙会攻击我方，所以要优先干掉！"
				, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
		}

		// At RANK_PRESENT the tutorial moves to STEP_BOSS_INIT, the help is refreshed and the
		// change is saved at once.
		if (SaveLoad.GetTutorialHelp () == (int)SaveLoad.TUTORIAL_KIND.RANK_PRESENT) {
			SaveLoad.SetTutorialFirstHelp ((int)SaveLoad.TUTORIAL_KIND.STEP_BOSS_INIT);
			UI_HOME.main.UpdateHelp ();
			SaveLoad.SaveAll ();
		}
	}


	/// <summary>
	/// Places the player, waits 0.1 s, copies the selected stage's enemy and leader data into
	/// EnemyManager, waits another 0.1 s, then finishes setup with the first-BGM flag.
	/// </summary>
	private IEnumerator stageStartMove()
	{
		PlayerManager.GetInstance().PlayerStageInitPoint();

		yield return new WaitForSeconds (0.1f);

		//戦闘画面の敵データのセットアップ
		StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
	
		// A boss is set up only when the stage has a bossType; its level comes from
		// stageDataSaveLoad.
		if (stage.bossType != BossManager.BOSS_TYPE.NONE) {
			BossManager.getInstance ().setBossData (stage.bossType,stageDataSaveLoad.GetNowStageLevelToStageTypeVal());
		}

		EnemyManager.getInstance ().enemyTypes = stage.enemyTypes;
		EnemyManager.getInstance ().enemyPars = stage.enemyPars;
		EnemyManager.getInstance ().leaderTypes = stage.leaderTypes;
		EnemyManager.getInstance ().leaderPars = stage.leaderPars;

		yield return new WaitForSeconds (0.1f);
		StageFirstSetting (true);
	}


	/// <summary>
	/// Hides ads, refreshes the battle UI and speed, sets BATTLE_SCENE and starts the stage's BGM.
	/// </summary>
	public void StageFirstSetting(bool firstBGM = false)
	{
		AdMobManagerBase.HideAds ();
		UI_Battle.main.updateDataChara ();
		Library.UpdateBattleTimeSpeed ();
		SetScene (GAME_SCENE.BATTLE_SCENE);

		StageDataBase stageData = StageDataBaseManager.getInstance ().getNowSelStage ();
		// Stage kinds not listed below keep this default track.
		GameEnum.SOUND_TYPE_BGM soundBgm = GameEnum.SOUND_TYPE_BGM.battleSougen;

		switch (stageData.kind) {
		case StageDataBase.STAGE_KIND.STAGE_GRASS:
		case StageDataBase.STAGE_KIND.STAGE_GRASS_NIGHT:
			soundBgm = GameEnum.SOUND_TYPE_BGM.battleSougen;
			break;
		case StageDataBase.STAGE_KIND.STAGE_CAVE:
		case StageDataBase.STAGE_KIND.STAGE_CAVE_RED:
			soundBgm = GameEnum.SOUND_TYPE_BGM.mirai;
			break;
		case StageDataBase.STAGE_KIND.STAGE_SEA:
			soundBgm = GameEnum.SOUND_TYPE_BGM.pi;
			break;
		case StageDataBase.STAGE_KIND.STAGE_GRAVE:
		case StageDataBase.STAGE_KIND.STAGE_GRAVE_NIGHT:
			soundBgm = GameEnum.SOUND_TYPE_BGM.chanbara;
			break;
		case StageDataBase.STAGE_KIND.STAGE_DARK_CASTLE:
			soundBgm = GameEnum.SOUND_TYPE_BGM.castle;
			break;
		case StageDataBase.STAGE_KIND.LAST_BATTLE:
			// LAST_BATTLE returns before playBgm, so no track is started here for it.
			return;
		}
		SoundBgm.main.playBgm (soundBgm,firstBGM);
	}


	/// <summary>
	/// Tears down the battle and resets state; the direct write of FIRST_SCENE makes the next
	/// Update call GoHome(), which fades in and opens home because isTitle is already false.
	/// </summary>
	public void InitMaterialAndGoHome()
	{
		AdMobManagerBase.HideAds ();
		PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.BATTLE;
		FadeMove.getInstance ().StartFade ();
		_scene = GAME_SCENE.FIRST_SCENE;
		battleManager.EndBattle ();
		EnemyManager.getInstance ().EnemyClear ();
		BossManager.getInstance ().InitBoss ();
		UIManager.getInstance ().UI_Clear (UIEnum.UI_TYPE.Num);
		EffectManager.main.EffectClear();
		HitManager.GetInstance().HitClear();


		// Saves only after all battle objects, UI and effects have been cleared.
		SaveLoad.SaveAll ();
	}


	#region  WEBランキング

	/// <summary>
	/// Set in Start, so the ranking methods below need Start to have run.
	/// </summary>
	private WebApi		_webApi;

	public void UpdateRankingData()
	{
		_webApi.RankingUpdate();
	}

	public void StartTestAddRanking()
	{
		_webApi.TestAddRanking();
	}

	public bool GetRankingSuccess()
	{
		return _webApi.GetRankingSuccess ();
	}

	#endregion



	#region ローカル通知

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus)
		{
			//ポーズ(他のアプリを起動)しているときに行われる処理
			SettingLocalNotification();
		}
		else
		{
			//起動したときに行われる処理
			UniLocalNotification.CancelAll();

		}
	}

	void OnApplicationQuit()
	{
		//終了した時に行われる処理（実際は終了する直前に呼び出されます）
		SettingLocalNotification();

	}


	/// <summary>
	/// ローカル通知を設定する　クエスト・ガチャ
	/// </summary>
	private void SettingLocalNotification()
	{
		// Cancels earlier entries first so that a repeated pause does not stack duplicate
		// notifications.
		UniLocalNotification.CancelAll();	//前回分は削除しておく

		//クエストが可能になるまでの通知登録。
		if( SaveLoad.MySystemData.GetNotificationShuffle () >= 1 
		   && !SaveLoad.IsOK_ResetSpecialShuffle ()){

			int spentTime = 1800;
			TimeSpan onTime = SaveLoad.getRestTimeSpan (SpecialTimerManager.RESET_TYPE.SPECIAL_QUEST_RESHUFFLE);
			// The delay is 1800 s minus the time span read from SaveLoad; for a span of 600 s the
			// notice is registered for 1200 s.
			int restTime = spentTime - (int)onTime.TotalSeconds;
			UniLocalNotification.Register (restTime, "可以对培养任务进行洗牌！", "培养任务");

		}


		//ガチャの通知登録
		if(SaveLoad.MySystemData.GetNotificationGacha () >= 1
		   && !SaveLoad.GachaData.IsMaxFreeGachaOk()) {
			int spentTime = 36000;
			TimeSpan onTime = SaveLoad.getRestTimeSpan (SpecialTimerManager.RESET_TYPE.SPECIAL_FREE_GACHA);
			// The same sum with 36000 s: a span of 9000 s gives 27000 s.
			int restTime = spentTime -  (int)onTime.TotalSeconds;
			UniLocalNotification.Register (restTime,"可以抢劫・・不对，是搜索民家！", "民家扭蛋");
		}

	}

	#endregion

}
