/*
 * Runs the real game through command strings passed to TestGame.Run, then checks the scene, open
 * UI, SaveLoad data and private fields read with Engine.Get. Most tests start at Town, which
 * builds a town save for a tutorial step, lets an optional callback change the save data, and
 * launches the game. FirstQuest and SlimeWeakPoints are reusable command lists. FieldBeforeTouch
 * stops where a battle waits for its first touch, so a test can place hit boxes or move units
 * itself and step single frames with Engine.Frame. Persistence checks call TestGame.Restart and
 * then SaveLoad.InitializeAuto before they read saved values.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Quests and battles through the real scenes: the quest board, the fight, the results or the game
/// over, bosses and revenge bosses. Touches are screen points (the battle camera maps (x, y) to the
/// field's (x - 480, y - 320)).
/// </summary>
public class BattleTests
{
	// The first normal quest from the town: the board, the stage list's first row, YES.
	private static readonly string[] FirstQuest = { "tap 0/UnderButton", "wait 8", "tap NormalButton", "wait 1", "tap 0", "wait 1", "tap YesButton", "wait 3" };

	// The town with the first party (the brawler, the samurai and the princess) at a tutorial step.
	private static void Town(int tutorial, Action setup = null)
	{
		// The setup callback goes to TestGame.TownSave. The tests use it to change SaveLoad data,
		// such as stage levels, skill levels or the lose count, for the game they launch.
		TestGame.TownSave(tutorial, 3, setup);
		// (480, 320) is the middle of the stub's 960 by 640 screen, so the battle camera maps it
		// to the field's (0, 0).
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3");
	}

	private static GameManager.GAME_SCENE Scene()
	{
		return GameManager.getInstance().getScene();
	}

	private static void Level(int stageId, int level)
	{
		// Both the stage level and its remembered copy are written, so the two agree for that
		// stage id.
		SaveLoad.MySystemData.save_stage_level[stageId] = level;
		SaveLoad.MySystemData.save_stage_levelMemory[stageId] = level;
	}

	// The first quest in the tutorial: its dialogs, a touch on the field, the special, the leader.
	private static void WinFirstQuest()
	{
		Town(2);
		TestGame.Run(FirstQuest);
		// The touch at (700, 320) maps to the field point (220, 0), which is 700 - 480 and 320 -
		// 320.
		TestGame.Run("tap OkButton", "wait 2", "touch 700 320", "wait 10");
		// This checks that the first touch has moved the tutorial to the special-use help before
		// the next OK is tapped.
		Assert.Equal(E_TUTORIAL_HELP_TYPE.SPECIAL_USE, SaveLoad.GetTutorialHelp());
		TestGame.Run("tap OkButton", "tap 0", "wait 25");
	}

	[Fact]
	public void ANormalQuestIsWonAndEveryResultScreenLeadsToTheTownAndTheRewardsOutliveARestart()
	{
		WinFirstQuest();
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, Scene());
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_ITEM_RESULT));
		// The win alone gives help step 7; the check after the restart expects 8, once the result
		// screens have been stepped through.
		Assert.Equal(7, SaveLoad.GetTutorialHelp());
		Assert.True(SaveLoad.MaterialData.getGold() > 0);
		// The first win raises stage 1 from its starting level to 2.
		Assert.Equal(2, GameManager.getInstance().stageDataSaveLoad.GetStageLevel(1));

		TestGame.Run("tap closeButton", "wait 1");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_EXP_RESULT));
		// This closes the exp result after its 8 waits and then confirms three OK dialogs before
		// it goes back to stage select.
		TestGame.Run("wait 8", "tap closeButton", "wait 1", "tap OkButton", "wait 1", "tap OkButton", "wait 1", "tap OkButton", "wait 3");
		Assert.Equal(GameManager.GAME_SCENE.STAGE_SELECT, Scene());
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_HOME));
		long gold = SaveLoad.MaterialData.getGold();
		// The array is cloned so that the comparison after the restart uses a snapshot of the
		// values, not an array the reload could change.
		long[] exps = (long[])SaveLoad.MySystemData.player_Exps.Clone();

		TestGame.Restart();
		// The restart drops the running game, and InitializeAuto reads the save back, so the
		// checks below see only what was written.
		SaveLoad.InitializeAuto();
		Assert.Equal(gold, SaveLoad.MaterialData.getGold());
		Assert.Equal(1, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(exps, SaveLoad.MySystemData.player_Exps);
		Assert.True(SaveLoad.MySystemData.player_Levels[4] >= 1);
		Assert.Equal(8, SaveLoad.GetTutorialHelp());
	}

	[Fact]
	public void TheTimerWaitsForATouchThenItsEndLosesAndTheConsolationIsSaved()
	{
		// With stage 1 at level 60, the fight lasts until the timer ends, and the game over below
		// is expected.
		Town(10, () => Level(1, 60));
		TestGame.Run(FirstQuest);
		// Twenty waits with no touch still leave the battle scene open, so the timer has not run
		// before the first touch.
		TestGame.Run("wait 20");
		Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, Scene());

		TestGame.Run("touch 700 320", "wait 50");
		Assert.Equal(GameManager.GAME_SCENE.GAMEOVER_SCENE, Scene());
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_GAMEOVER));
		TestGame.Run("tap OkButton", "wait 3");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_HOME));

		TestGame.Restart();
		SaveLoad.InitializeAuto();
		Assert.Equal(1, SaveLoad.GetLose());
		// These counts are the consolation the loss saved, read back after the restart.
		Assert.Equal(6, SaveLoad.MaterialData.GetSkillBock(0));
		Assert.Equal(3, SaveLoad.MaterialData.GetSkillBock(1));
	}

	[Fact]
	public void AfterLaterLossesTheQuestChoiceComesBackToTheDialogAndRetryFightsAgain()
	{
		Town(10, () => {
			Level(1, 60);
			// The lose count starts at 4, so this loss is not the first one; the check at the end
			// expects 6.
			SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_LOSE] = 4;
		});
		TestGame.Run(FirstQuest);
		// After the game over, ThreeButton opens the quest choice instead of going straight back
		// to the town.
		TestGame.Run("wait 3", "touch 700 320", "wait 50", "tap ThreeButton", "wait 1");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL));

		// Closing the quest choice returns to the game-over dialog, and its TwoButton starts the
		// same battle again.
		TestGame.Run("tap CloseButton", "wait 1", "tap TwoButton", "wait 3");
		Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, Scene());
		Assert.False(TestGame.IsOpen(UIEnum.UI_TYPE.UI_GAMEOVER));
		Assert.Equal(6, SaveLoad.GetLose());
	}

	[Fact]
	public void ALeftBattleLeavesNoLeaderAndTheNextBattleStartsWithNoTarget()
	{
		Town(10);
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3", "touch 700 320");
		// The first touch gives the heroes an enemy target.
		Assert.NotNull(PlayerManager.GetInstance().getEnemyTarget());
		// Pause, resume and YES leave the battle; the enemy manager's private leaderObj is then
		// read by reflection and must be null.
		TestGame.Run("pause", "resume", "tap YesButton", "wait 3");
		Assert.Null(Engine.Get<EnemyMove>(EnemyManager.getInstance(), "leaderObj"));

		TestGame.Run(FirstQuest);
		// FirstQuest ends on a wait with no touch, so a target here could only come from the
		// earlier battle.
		Assert.Null(PlayerManager.GetInstance().getEnemyTarget());
	}

	[Fact]
	public void AWinAfterALevelResetAnnouncesNoQuestThatIsAlreadyOpen()
	{
		Town(10, () => Level(1, 2));
		// ResetButton on row 0 resets that stage's level, and the dialogs are confirmed before the
		// quest starts and is won with one touch.
		TestGame.Run("tap 0/UnderButton", "wait 8", "tap NormalButton", "wait 1", "tap 0/ResetButton", "wait 1", "tap YesButton", "wait 1", "tap OkButton",
			"wait 1", "tap 0", "wait 1", "tap YesButton", "wait 6", "touch 700 320", "wait 40");
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, Scene());
		// An empty _addStageList means that the victory announces no newly opened quest.
		Assert.Empty(Engine.Get<System.Collections.Generic.List<StageDataBase>>(GameManager.getInstance().VictoryManagerBase, "_addStageList"));
	}

	[Fact]
	public void LockedStagesHaveNoButtonUntilTheirConditionIsMet()
	{
		Town(10);
		TestGame.Run("tap 0/UnderButton", "wait 8", "tap NormalButton", "wait 1");
		// Engine.Show lists the drawn buttons as "button N" lines. Row 0 has a button, and row 1
		// has none until stage 1 reaches level 2.
		Assert.Contains("button 0\n", Engine.Show());
		Assert.DoesNotContain("button 1\n", Engine.Show());

		// Town can be called again in the same test; it builds a new save and launches again.
		Town(10, () => Level(1, 2));
		TestGame.Run("tap 0/UnderButton", "wait 8", "tap NormalButton", "wait 1");
		Assert.Contains("button 1\n", Engine.Show());
	}

	[Fact]
	public void SpeedAndAutoAreSavedAndTheEscapeGoesHome()
	{
		Town(10);
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3", "touch 700 320", "tap speedButton", "tap autoButton");
		// The speed button gives a time scale of 1.5.
		Assert.Equal(1.5f, Time.timeScale);

		TestGame.Run("pause", "resume");
		// Resume brings up a dialog, and the battle stays frozen at a time scale of 0 until that
		// dialog is answered.
		Assert.Equal(0f, Time.timeScale);
		// A second resume replaces the dialog and keeps the battle frozen.
		TestGame.Run("pause", "resume");
		Assert.Equal(0f, Time.timeScale);
		TestGame.Run("tap YesButton", "wait 3");
		Assert.Equal(GameManager.GAME_SCENE.STAGE_SELECT, Scene());
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_HOME));

		TestGame.Restart();
		SaveLoad.InitializeAuto();
		// These values are read after a restart, so speed and auto come from the save, not from
		// the running game.
		Assert.Equal(1, SaveLoad.MySystemData.GetGameSpeed());
		Assert.True(SaveLoad.MySystemData.GetGameAuto());
	}

	[Fact]
	public void AutoPlayStepsThroughTheResultsAndStartsTheRetriedBattle()
	{
		Town(10);
		// A draw in which the last target of the battle is an enemy that the retry brings back.
		UnityEngine.Random.InitState(7);
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3", "touch 700 320", "wait 1", "tap autoButton");
		// This waits in blocks of 5, at most 16 times, until stage 1 leaves level 1, that is,
		// until auto play has won. It then waits single steps, at most 16, for the battle scene to
		// return.
		for (int i = 0; i < 16 && GameManager.getInstance().stageDataSaveLoad.GetStageLevel(1) == 1; i++) {
			TestGame.Run("wait 5");
		}
		for (int i = 0; i < 16 && Scene() != GameManager.GAME_SCENE.BATTLE_SCENE; i++) {
			TestGame.Run("wait 1");
		}
		Assert.Equal(2, GameManager.getInstance().stageDataSaveLoad.GetStageLevel(1));
		TestGame.Run("wait 20");
		// A started battle timer shows that the retried battle is actually running, not just open.
		Assert.True(GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer());
	}

	// The first quest won fast by a party whose first skills are at level 60.
	private static void WinFast()
	{
		Town(10, () => {
			// Sets the skill at index 0 to level 60 for each character index from 0 to 6.
			for (int i = 0; i < 7; i++) {
				SaveLoad.set_skill_Levels(i, 0, 60);
			}
		});
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3", "touch 700 320", "wait 25");
	}

	[Fact]
	public void AFastClearSavesTheExpTheResultShows()
	{
		WinFast();
		VictoryManager victory = GameManager.getInstance().VictoryManagerBase;
		// The bonus flag confirms that this win counted as a fast clear.
		Assert.True(Engine.Get<bool>(victory, "_fastClearBonus"));
		// The result data is read while the result is showing, so the check compares the exp it
		// showed with what is saved after it closes.
		ExpResultData result = Engine.Get<ExpResultData>(victory, "expResultData");
		TestGame.Run("tap closeButton", "wait 10");
		Assert.Equal(result.allExps[0], SaveLoad.MySystemData.player_Exps[3]);
	}

	[Fact]
	public void ARetriedWinLeavesOneChestInTheField()
	{
		WinFast();
		// This steps through the results, chooses YES to fight the same quest again, and wins it.
		TestGame.Run("tap closeButton", "wait 1", "tap closeButton", "wait 1", "tap OkButton", "wait 1", "tap OkButton", "wait 1",
			"tap YesButton", "wait 6", "touch 700 320", "wait 25");
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, Scene());
		Transform chests = TreasureBoxManager.GetInstance().transform;
		int count = 0;
		for (int i = 0; i < chests.childCount; i++) {
			// Only children named Treasure(Clone) are counted; any other child of the manager is
			// ignored.
			count += chests.GetChild(i).name == "Treasure(Clone)" ? 1 : 0;
		}
		Assert.Equal(1, count);
	}

	[Fact]
	public void TheMageCastsAgainAfterHerFirstSpell()
	{
		// Party slot 2 becomes the mage, which is why index 2 of the scores is read.
		Town(10, () => SaveLoad.set_party_List(2, (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAHOU));
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3", "touch 700 320", "wait 6");
		// The scores array is kept as a reference, so the later check sees the same array after
		// the UI has updated it.
		long[] scores = Engine.Get<long[]>(UI_Battle_CharaStatus.main, "scores");
		long first = scores[2];
		TestGame.Run("wait 6");
		Assert.True(first > 0);
		Assert.True(scores[2] > first);
	}

	[Fact]
	public void AtSpeedX15AHeroStillArrivesBesideItsTarget()
	{
		Town(10);
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3");
		CharaBase hero = PlayerManager.GetInstance().GetPlayer(0);
		CharaBase_TargetMove move = Engine.Get<CharaBase_TargetMove>(hero, "_charaBase_TargetMove");
		move.SetNowTargetEnemy(Array.Find(UnityEngine.Object.FindObjectsOfType<EnemyMove>(), e => e.gameObject.activeInHierarchy));
		// A step of 25 (500 a second at 1/30 s and x1.5) from 12 short of the spot lands 13 past it, then back.
		hero.transform.position = move.NowTargetPoint - new Vector3(12f, 0f, 0f);
		Library.timeScaleChange(1.5f);
		int steps = 0;
		// Each call moves the hero one step. The limit of 10 turns an overshoot that never settles
		// into a failure instead of an endless loop.
		while (move.TargetMove_ReturnResult() != CharaBase_TargetMove.TARGET_MOVE_RESULT.TARGET_EMD && steps < 10) {
			steps++;
		}
		Assert.True(steps < 10);
	}

	// The first quest's field before the first touch: the enemies stand still and nobody fights.
	private static void FieldBeforeTouch()
	{
		Town(10);
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3");
	}

	private static EnemyMove AnEnemy()
	{
		return Array.Find(UnityEngine.Object.FindObjectsOfType<EnemyMove>(), e => e.gameObject.activeInHierarchy);
	}

	// A hit box of the first hero's, placed while the fight waits for its first touch.
	private static HitMain Hit(Vector3 point, int attack, float size, int hits)
	{
		// size is used for both sides of the square box; the other fixed arguments stay the same
		// in every test.
		return HitManager.GetInstance().hitAdd(PlayerManager.GetInstance().GetPlayer(0), point, attack, new Vector2(size, size), false, EnemyStatus.DEAD_TYPE.NONE,
			Vector3.zero, Vector3.zero, hits, 0.5f);
	}

	[Fact]
	public void AHitBoxsLastHitStillKnocksItsEnemyBack()
	{
		FieldBeforeTouch();
		EnemyMove enemy = AnEnemy();
		float x = enemy.transform.localPosition.x;
		// A blow of 100 along x is applied to a hit box with a single hit.
		Hit(enemy.transform.position, 1, 10f, 1).SetBlow(new Vector3(100f, 0f, 0f));
		Engine.Frame();
		// After one frame, the enemy must have moved 90 to 110 along x.
		Assert.InRange(enemy.transform.localPosition.x - x, 90f, 110f);
	}

	[Fact]
	public void ACriticalAwakeningScalesEachEnemysHitOnce()
	{
		FieldBeforeTouch();
		EnemyMove[] enemies = Array.FindAll(UnityEngine.Object.FindObjectsOfType<EnemyMove>(), e => e.gameObject.activeInHierarchy);
		foreach (EnemyMove enemy in enemies) {
			// The high hp keeps every enemy alive, so the damage each one took can be measured.
			enemy.Status.hp = 100000;
		}
		AddHitDataBase critical = new AddHitDataBase();
		critical.SetAwakeningData(SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL, 200, 100);
		// The box sits at the origin and is 5000 wide, and it has 3 hits with the critical
		// awakening attached.
		Hit(Vector3.zero, 100, 5000f, 3).AwakeningHitDataBase = critical;
		Engine.Frame();
		// Exactly three of the enemies must have lost hp.
		Assert.Equal(3, Array.FindAll(enemies, e => e.Status.hp < 100000).Length);
		foreach (EnemyMove enemy in enemies) {
			// No enemy may lose more than 250 hp, which the test treats as one critical scaling
			// for each enemy.
			Assert.InRange(100000 - enemy.Status.hp, 0, 250);
		}
	}

	[Fact]
	public void AStageOfOneHundredAndFiftyEnemiesStillSpawnsThem()
	{
		Town(10);
		// Sets the backing field of stage 1's enemyNum property through reflection, so the stage
		// asks for 150 enemies.
		Engine.Set(StageDataBaseManager.getInstance().GetStage(1), "<enemyNum>k__BackingField", 150);
		TestGame.Run(FirstQuest);
		TestGame.Run("wait 3");
		Assert.NotNull(AnEnemy());
	}

	[Fact]
	public void ASecondHitDuringTheKnockbackLeavesTheEnemyWhereItStood()
	{
		FieldBeforeTouch();
		EnemyMove enemy = AnEnemy();
		float x = enemy.transform.position.x;
		// This starts a knockback, and a second call 0.3 seconds later lands while it is still
		// going.
		enemy.EnemyDamageManager.DamageHitCountSetting();
		TestGame.Run("wait 0.3");
		enemy.EnemyDamageManager.DamageHitCountSetting();
		// Frames are stepped until the enemy leaves DAMAGE, with at most 60 frames.
		for (int i = 0; i < 60 && enemy.Status.nowStatus == EnemyStatus.NOW_STATUS.DAMAGE; i++) {
			Engine.Frame();
		}
		// Precision 1 compares the x positions rounded to one decimal place.
		Assert.Equal(x, enemy.transform.position.x, 1);
	}

	[Fact]
	public void AnEnemyWeaponOfPower20FliesAtAThirdOfTheLightSpeed()
	{
		FieldBeforeTouch();
		EnemyWeapon weapon = EnemyManager.getInstance().GetEnemeyWeaponManager.CreateEnemyWeapon(new EnemyWeapon.EnemyWeaponStatus(20f, 0));
		weapon.transform.localPosition = new Vector3(400f, 0f, 0f);
		// Two frames pass from the placed position before the distance is measured over the third
		// frame alone.
		Engine.Frame();
		Engine.Frame();
		Vector3 from = weapon.transform.localPosition;
		Engine.Frame();
		// Power 20 weighs three times as much as none: a speed of 13 / 3 instead of 13.
		Assert.Equal(13f / 3f * 50f * Time.deltaTime, Vector2.Distance(from, weapon.transform.localPosition), 2);
	}

	[Fact]
	public void OnlyHeroesWithinReachOfEachOtherOverlap()
	{
		FieldBeforeTouch();
		PlayerManager players = PlayerManager.GetInstance();
		// This is false first, and moving hero 2 onto hero 1's spot makes it true.
		Assert.False(players.isCharacterOverLap(1));
		players.GetPlayer(2).transform.localPosition = players.GetPlayer(1).transform.localPosition;
		Assert.True(players.isCharacterOverLap(1));
	}

	[Fact]
	public void TheShotPoolHandsOutAShot()
	{
		FieldBeforeTouch();
		Assert.NotNull(ShotManager.GetInstance().createShotMain());
	}

	[Fact]
	public void AStoppedStageStopsScrollingAndGoesOnWhenAskedAgain()
	{
		FieldBeforeTouch();
		StageMaker stage = UnityEngine.Object.FindObjectOfType<StageMaker>();
		Transform ground = Engine.Get<tk2dTiledSprite[]>(stage, "sprites")[0].transform;
		// While stopped, the first ground sprite keeps its x through a wait; after StopMove(false)
		// its x changes.
		stage.StopMove(true);
		float x = ground.localPosition.x;
		TestGame.Run("wait 1");
		Assert.Equal(x, ground.localPosition.x);
		stage.StopMove(false);
		TestGame.Run("wait 1");
		Assert.NotEqual(x, ground.localPosition.x);
	}

	[Fact]
	public void ADrumThrownFromHighUpRisesNoHigherThanFromTheGround()
	{
		FieldBeforeTouch();
		EffectMain drum = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.DoramuThrown);
		drum.transform.localPosition = new Vector3(-200f, 400f, 0f);
		float top = 0f;
		// The highest y over 28 frames is tracked so the top of the arc is caught.
		for (int i = 0; i < 28; i++) {
			Engine.Frame();
			top = Mathf.Max(top, drum.transform.localPosition.y);
		}
		// The arc's middle is 100 above the start, and up to 199 more when it is thrown upward.
		Assert.True(top - 400f < 350f, "top " + top);
	}

	[Fact]
	public void ABigEnemyWithinItsReachIsTheNearestTarget()
	{
		FieldBeforeTouch();
		EnemyMove enemy = AnEnemy();
		// The last argument is the size, 2, which the comment below relies on.
		enemy.CreateData(EnemyStatus.ENEMY_TYPE.Slime1, 1f, 2f);
		TestGame.Run("wait 2");
		// Far from the rest; at size 2 a reach of 50 becomes 100.
		enemy.transform.position = new Vector3(-200f, 250f, 0f);
		// The point is 80 below the enemy at (-200, 250): that is beyond a reach of 50 but inside
		// the doubled 100.
		Assert.NotNull(EnemyManager.getInstance().AttackTargetEnemys(new Vector3(-200f, 170f, 0f), -1));
		Assert.Same(enemy, EnemyManager.getInstance().getEnemyNear());
	}

	// The King Slime: the weak point is the bottom, then the left eye, the right eye, the crown.
	private static readonly string[] SlimeWeakPoints = { "touch 610 280", "wait 7", "touch 560 380", "wait 7", "touch 660 380", "wait 7", "touch 610 470", "wait 7" };

	[Fact]
	public void TheFirstBossQuestIsWonPartByPartAndOpensItsRevenge()
	{
		Town(8);
		// This goes board, boss list, first row, YES, then OK on the boss dialog.
		TestGame.Run("tap 0/UnderButton", "wait 8", "tap BossButton", "wait 1", "tap 0", "wait 1", "tap YesButton", "wait 8", "tap OkButton", "wait 3");
		Assert.Equal(GameManager.GAME_SCENE.BOSS_SCENE, Scene());
		Assert.Contains("text Text:", Engine.Show());
		var parts = BossManager.getInstance().getBossEnemyList();
		// Part 3 is the first weak point; it must reach 0 hp after the first touch, and part 1
		// then becomes the weak point.
		Assert.True(parts[3].targetWeak);

		// (610, 280) maps to the field point (130, -40).
		TestGame.Run(SlimeWeakPoints[0], SlimeWeakPoints[1]);
		Assert.Equal(0, parts[3].Status.hp);
		Assert.True(parts[1].targetWeak);
		// The whole list is run again, starting with the point already beaten, and it ends in the
		// victory.
		TestGame.Run(SlimeWeakPoints);
		TestGame.Run("wait 10");
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, Scene());
		Assert.Equal(10, SaveLoad.GetTutorialHelp());
		// Stage 101 is the revenge quest that this win opens.
		Assert.True(StageDataBaseManager.getInstance().IsPlayOkStage(101, false));
	}

	[Fact]
	public void EachBossWithRevengeLinesHasARevengeQuestThatItsStageOpens()
	{
		Town(11, () => Level(202, 2));
		// With only stage 202 at level 2, exactly one raid stage opens, and it is the whale
		// boss's.
		StageDataBase revenge = Assert.Single(StageDataBaseManager.getInstance().GetPlayOkStage(StageDataBase.STAGE_RANK.RAID));
		Assert.Equal(BossManager.BOSS_TYPE.BossKuzira, revenge.bossType);

		Town(11, () => {
			for (int i = 200; i <= 205; i++) {
				Level(i, 2);
			}
		});
		BossManager.BOSS_TYPE[] withLines = { BossManager.BOSS_TYPE.KingSlime, BossManager.BOSS_TYPE.BossGolem, BossManager.BOSS_TYPE.BossKuzira,
			BossManager.BOSS_TYPE.BossMukuro, BossManager.BOSS_TYPE.BossDragon };
		// Levels for stages 200 to 205 open five raid stages, in the order listed in withLines.
		Assert.Equal(withLines, StageDataBaseManager.getInstance().GetPlayOkStage(StageDataBase.STAGE_RANK.RAID).ConvertAll(stage => stage.bossType));
	}

	[Fact]
	public void ARevengeBossIsListedStandsInTheTownAndGoesWhenBeaten()
	{
		Town(11, () => {
			Level(200, 2);
			// Stage 200 at level 2 and boss stage 101 added, with skills at 30, make a revenge
			// boss that stands in the town.
			SaveLoad.addBossStage(101);
			for (int i = 0; i < 7; i++) {
				SaveLoad.set_skill_Levels(i, 0, 30);
			}
		});
		HomeBossManager homeBoss = UnityEngine.Object.FindObjectOfType<HomeBossManager>();
		Assert.NotNull(Engine.Get<BossObj>(homeBoss, "craftedBoss"));

		TestGame.Run("tap 0/UnderButton", "wait 8", "tap RevengeButton", "wait 1", "tap 0", "wait 1", "tap YesButton", "wait 11");
		Assert.Equal(GameManager.GAME_SCENE.BOSS_SCENE, Scene());
		TestGame.Run(SlimeWeakPoints);
		TestGame.Run("wait 10");
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, Scene());
		// The raid list is empty once the revenge boss is beaten.
		Assert.Empty(SaveLoad.getRaidStageList());

		// After the results, NoButton leads back to the town home screen.
		TestGame.Run("tap closeButton", "wait 1", "tap closeButton", "wait 1", "tap OkButton", "wait 1", "tap NoButton", "wait 3");
		Assert.True(TestGame.IsOpen(UIEnum.UI_TYPE.UI_HOME));
		// The boss that stood in the town is gone after the revenge win.
		Assert.Null(Engine.Get<BossObj>(homeBoss, "craftedBoss"));
	}
}
