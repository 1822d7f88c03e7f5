/*
 * Builds the "game" scene's objects in a fixed order: the cameras and audio, the shared managers,
 * the town route graph, the party's anchor points, the home and battle roots with their child
 * managers, the hero render cameras, then the screens, DebugTitle and GameManager. Most wiring
 * assigns serialized fields by name through SceneParts.Set, and the battle templates come from
 * BattlePrefabs, whose getters build them on first read. TownRoute is walked twice, so every point
 * exists before neighbour names are turned into objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene "game", as its Unity scene held it: the managers, the town (home) and battle roots,
/// the cameras and every screen under UIManager. GameManager comes last: the others' Awake and
/// Start run first, as their statics are read in its first frames.
/// </summary>
public static class GameScene
{
	// The town's route points: name, position, what the point opens, and its neighbours.
	private static readonly object[][] TownRoute = {
		new object[] { RouteManager.TownRouteNames.PointTitle, -600f, -100f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "PointFirst" },
		new object[] { RouteManager.TownRouteNames.PointFirst, -350f, -100f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "PointTitle,WayCenter1,PointCamp" },
		new object[] { RouteManager.TownRouteNames.WayCenter1, -100f, -100f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "PointFirst,WayTutorial,WayShop,WayCenter2" },
		new object[] { RouteManager.TownRouteNames.WayCenter2, 150f, -100f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "WayCenter1,WayShop,PointRank,PointQuest" },
		new object[] { RouteManager.TownRouteNames.WayShop, 0f, -200f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "WayCenter1,WayCenter2,PointShop" },
		new object[] { RouteManager.TownRouteNames.PointShop, 0f, -300f, UI_HOME.ACTION_KIND_MAPROUTE.SHOP, "WayShop" },
		new object[] { RouteManager.TownRouteNames.PointCamp, -350f, 100f, UI_HOME.ACTION_KIND_MAPROUTE.CAMP, "PointFirst" },
		new object[] { RouteManager.TownRouteNames.WayTutorial, -100f, 0f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "WayCenter1,PointTutorial" },
		new object[] { RouteManager.TownRouteNames.PointTutorial, -100f, 100f, UI_HOME.ACTION_KIND_MAPROUTE.PRIVATE, "WayTutorial" },
		new object[] { RouteManager.TownRouteNames.PointRank, 150f, 100f, UI_HOME.ACTION_KIND_MAPROUTE.RANK, "WayCenter2" },
		new object[] { RouteManager.TownRouteNames.PointQuest, 350f, -100f, UI_HOME.ACTION_KIND_MAPROUTE.QUEST, "WayCenter2" },
		new object[] { RouteManager.TownRouteNames.PointDungeonExit, 600f, -100f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "WayDungeonExit" },
		new object[] { RouteManager.TownRouteNames.WayDungeonExit, 800f, -100f, UI_HOME.ACTION_KIND_MAPROUTE.NONE, "PointDungeonExit" },
	};

	public static void Build()
	{
		// Only this camera carries the MainCamera tag; it sits under CameraManager and is that
		// manager's only entry in cameras.
		Camera mainCamera = GameCamera("Main Camera", "MainCamera");
		CameraManager cameraManager = SceneParts.Add<CameraManager>("CameraManager");
		mainCamera.transform.SetParent(cameraManager.transform, false);
		SceneParts.Set(cameraManager, "cameras", new[] { mainCamera });

		SoundBgm bgm = SceneParts.Add<SoundBgm>("SoundBgm");
		bgm.audios = new[] { bgm.gameObject.AddComponent<AudioSource>(), bgm.gameObject.AddComponent<AudioSource>() };
		List<AudioClip> clips = new List<AudioClip>();
		// One clip per SOUND_TYPE_BGM value, added in Enum.GetValues order and named after the
		// value, each built with 90f.
		foreach (GameEnum.SOUND_TYPE_BGM type in Enum.GetValues(typeof(GameEnum.SOUND_TYPE_BGM))) {
			clips.Add(new AudioClip(type.ToString(), 90f));
		}
		bgm.clips = clips.ToArray();
		SoundManager sound = SceneParts.Add<SoundManager>("SoundManager");
		// SoundManager gets three sources of its own, apart from the two on SoundBgm.
		SceneParts.Set(sound, "audioSources", new[] { sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>() });

		SceneParts.Add<FadeMove>("Fade");
		SceneParts.Add<StageDataBaseManager>("StageDataBaseManager");
		SceneParts.Add<SkillStatusFixingManager>("SkillStatusFixingManager");
		TreasureBoxManager treasure = SceneParts.Add<TreasureBoxManager>("TreasureBoxManager");
		// Reading BattlePrefabs.Treasure calls Register first, so this is the line that builds
		// every battle template if none exist yet.
		SceneParts.Set(treasure, "originalTreasureObj", BattlePrefabs.Treasure);
		SceneParts.Add<EffectManager>("EffectManager");
		ItemManager item = SceneParts.Add<ItemManager>("ItemManager");
		SceneParts.Set(item, "itemOriginal", BattlePrefabs.Item);
		DialogManager dialogs = SceneParts.Add<DialogManager>("DialogManager");
		ShackManager shack = SceneParts.Add<ShackManager>("ShackManager");
		SceneParts.Set(shack, "cameras", new[] { mainCamera.gameObject });

		// Town route points and the party share one origin: the walk compares local positions.
		RouteManager route = SceneParts.Add<RouteManager>("RouteManager");
		// Keys are the RouteObj names, which are the TownRouteNames values as strings, the same
		// strings the neighbour lists use.
		Dictionary<string, RouteObj> points = new Dictionary<string, RouteObj>();
		foreach (object[] p in TownRoute) {
			RouteObj point = SceneParts.Add<RouteObj>(p[0].ToString(), route.transform);
			// Positions are in RouteManager space: PointShop at (0, -300) sits 100 below WayShop
			// at (0, -200), which sits between WayCenter1 and WayCenter2.
			point.transform.localPosition = new Vector3((float)p[1], (float)p[2], 0);
			point.displayType = (UI_HOME.ACTION_KIND_MAPROUTE)p[3];
			points[point.name] = point;
		}
		// The second pass needs every point from the first: a neighbour name with no point throws
		// KeyNotFoundException. Links are listed on both ends, e.g. PointFirst lists PointTitle
		// and PointTitle lists PointFirst.
		foreach (object[] p in TownRoute) {
			points[p[0].ToString()].WayOKPoint = new List<GameObject>(Array.ConvertAll(((string)p[4]).Split(','), n => points[n].gameObject));
		}

		PlayerManager player = SceneParts.Add<PlayerManager>("PlayerManager");
		SceneParts.Set(player, "charaCamera", mainCamera);
		GameObject[] playerPoints = new GameObject[GameConst.PARTY_PLAYER_MAX];
		for (int i = 0; i < playerPoints.Length; i++) {
			playerPoints[i] = SceneParts.Obj("PlayerPoint" + i, player.transform);
			// Each slot steps 60 left and 80 down: i = 0 gives (-250, -50), i = 1 (-310, -130), i
			// = 2 (-370, -210).
			playerPoints[i].transform.localPosition = new Vector3(-250 - 60 * i, -50 - 80 * i, 0);
		}
		SceneParts.Set(player, "PlayerPoints", playerPoints);
		SceneParts.Add<PlayerManagerMap>("PlayerManagerMap");

		HomeManager home = SceneParts.Add<HomeManager>("Home");
		HomeBossManager homeBoss = SceneParts.Add<HomeBossManager>("HomeBossManager", home.transform);
		// This position is local to the Home object, unlike the route points, which are local to
		// RouteManager.
		homeBoss.transform.localPosition = new Vector3(600, 100, 0);
		// RaidWay runs from PointDungeonExit at (600, -100) out to WayDungeonExit at (800, -100)
		// in route space.
		SceneParts.Set(homeBoss, "RaidWay", new List<GameObject> { points["PointDungeonExit"].gameObject, points["WayDungeonExit"].gameObject });
		SceneParts.Add<AdsToGiveItemManager>("AdsToGiveItemManager", home.transform).transform.localPosition = new Vector3(300, 200, 0);

		// The battle root is a NormalBattleManager, handed on to GameManager as the battleManager
		// field below.
		BattleManager battle = SceneParts.Add<NormalBattleManager>("Battle");
		StageMaker stage = SceneParts.Add<StageMaker>("StageMaker", battle.transform);
		// StageMaker gets four tiles, Tile0 to Tile3, as sprites and three more, TileCopy0 to
		// TileCopy2, as spritesCopy.
		SceneParts.Set(stage, "sprites", Tiles("Tile", stage.transform, 4));
		SceneParts.Set(stage, "spritesCopy", Tiles("TileCopy", stage.transform, 3));
		EnemyManager enemy = SceneParts.Add<EnemyManager>("EnemyManager", battle.transform);
		SceneParts.Set(enemy, "enemyOriginal", BattlePrefabs.Enemy);
		SceneParts.Set(enemy, "enemyLeaderOriginal", BattlePrefabs.Leader);
		SceneParts.Set(enemy, "EnemyWeaponOriginal", BattlePrefabs.Weapon);
		// EnemyMove finds the arrow by this name.
		SceneParts.Set(enemy, "EnemyTargetArrow", SceneParts.Obj("EnemyTarget", enemy.transform));
		SceneParts.Add<BossManager>("BossManager", battle.transform);
		HitManager hit = SceneParts.Add<HitManager>("HitManager", battle.transform);
		SceneParts.Set(hit, "originalHit", BattlePrefabs.Hit);
		ShotManager shot = SceneParts.Add<ShotManager>("ShotManager", battle.transform);
		SceneParts.Set(shot, "ShotOriginal", BattlePrefabs.Shot);
		RenderCameraManager render = SceneParts.Add<RenderCameraManager>("RenderCameraManager", battle.transform);
		List<RenderCamera> renderCameras = new List<RenderCamera>();
		// One render camera per hero kind below CHARA_MAX, each drawing into its own 256 by 256
		// texture with a 24-bit depth buffer; they stay Untagged so the MainCamera tag stays
		// unique.
		for (int i = 0; i < (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX; i++) {
			Camera camera = GameCamera("RenderCamera" + i, "Untagged");
			camera.transform.SetParent(render.transform, false);
			camera.targetTexture = new RenderTexture(256, 256, 24);
			renderCameras.Add(camera.gameObject.AddComponent<RenderCamera>());
		}
		SceneParts.Set(render, "renderCamera", renderCameras);

		SceneParts.Add<TouchEffectController>("TouchEffectController");
		// The screens are built here with the DialogManager made above.
		UIScreens.Build(dialogs);
		SceneParts.Add<DebugTitle>("DebugTitle");

		// GameManager is handed the Home root and the battle root.
		GameManager game = SceneParts.Add<GameManager>("GameManager");
		SceneParts.Set(game, "homeManager", home);
		SceneParts.Set(game, "battleManager", battle);
	}

	private static Camera GameCamera(string name, string tag)
	{
		Camera camera = SceneParts.Add<Camera>(name);
		camera.gameObject.tag = tag;
		// An orthographic size of half the screen height makes one world unit one pixel: a
		// 640-pixel-high screen gives 320.
		camera.orthographicSize = Screen.height / 2f;
		// At z = -1000 the camera stands in front of the scene's objects, which are placed at z =
		// 0.
		camera.transform.localPosition = new Vector3(0, 0, -1000);
		return camera;
	}

	private static tk2dTiledSprite[] Tiles(string name, Transform parent, int count)
	{
		// The tiles are named name + index under parent and returned in index order, so tiles[i]
		// is the object named name + i.
		tk2dTiledSprite[] tiles = new tk2dTiledSprite[count];
		for (int i = 0; i < count; i++) {
			tiles[i] = SceneParts.Add<tk2dTiledSprite>(name + i, parent);
		}
		return tiles;
	}
}
