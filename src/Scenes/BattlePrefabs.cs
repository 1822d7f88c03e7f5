using System;
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;

/// <summary>
/// The battle's prefab templates, built the way the Unity prefabs held them (no prefab file is in the
/// repository): the seven heroes (Resources/Character), the six bosses with their parts (Boss), the 55
/// effects (Effect), the enemy status icons (Enemy/EnemyStatusIcon), the enemy, leader, weapon, hit,
/// item, treasure and shot templates that the scene's managers point at, and the iTween paths
/// BoundMove and TreasureMove. Missing art is blank: a sprite name, an empty ParticleSystem. The heroes'
/// and bosses' clips are in Resources/Animation (read by the SmoothMoves stand-in); the tk2d clips are
/// made here. Widget fields left empty are filled blank by the engine stand-in when a component is added.
/// </summary>
public static class BattlePrefabs
{
	// The hero classes in CHARA_KIND order (PlayerManagerBase loads Character/<CHARA_KIND>).
	private static readonly Type[] HeroClasses = {
		typeof(BraverMove), typeof(MahouMove), typeof(SenshiMove), typeof(BudoukaMove),
		typeof(SamuraiMove), typeof(HimeMove), typeof(PichanMove),
	};

	// Each boss: its class and its parts in the order the class indexes AttackPoints (bone x y), far
	// enough apart that a one-target hit on the part a touch picks does not land on its neighbour, and
	// inside the field once the boss stands (CharaBase_TargetMove drops a target at |x| >= 320).
	private static readonly object[][] Bosses = {
		new object[] { BossManager.BOSS_TYPE.KingSlime, typeof(BossSlime), "crown 0 150,eye_L -50 60,eye_R 50 60,bottom 0 -40" },
		new object[] { BossManager.BOSS_TYPE.BossGolem, typeof(BossGolem), "core 0 -60,finger1 -250 20,finger2 -150 140,finger3 -40 170,finger4 70 140,finger5 170 20" },
		new object[] { BossManager.BOSS_TYPE.BossKuzira, typeof(BossKuzira), "head -60 0,spout 40 120,fin 100 -60" },
		new object[] { BossManager.BOSS_TYPE.BossMukuro, typeof(BossMukuro), "skull 0 150,armor 0 30,blade1 -170 150,blade2 170 150,blade3 -300 30,blade4 260 30,blade5 -170 -90,blade6 170 -90" },
		new object[] { BossManager.BOSS_TYPE.BossDarkKing, typeof(BossDarkKing), "body 0 40,orb 100 120,staff -120 120" },
		new object[] { BossManager.BOSS_TYPE.BossDragon, typeof(BossDragon), "orb -120 170,head -280 170,upper_body -180 40,under_body -80 -110" },
	};

	// The effects whose callers force a class (GetComponent<EffectMain>() as X), and those whose
	// class of the same name is in the project. Every other effect is a plain particle effect
	// (Effect_NormalParticle), FrostBaria too: FreezeBarrier needs SetTargetSetting, which nothing calls.
	private static readonly Dictionary<EffectConst.EFFECT_TYPE, Type> EffectClasses = new Dictionary<EffectConst.EFFECT_TYPE, Type> {
		{ EffectConst.EFFECT_TYPE.DamageNum, typeof(Effect_Num) },
		{ EffectConst.EFFECT_TYPE.Flash, typeof(Flash) },
		{ EffectConst.EFFECT_TYPE.FrostBirst, typeof(FrostBirst) },
		{ EffectConst.EFFECT_TYPE.SkillSerihu, typeof(SkillSerihu) },
		{ EffectConst.EFFECT_TYPE.BossSerihu, typeof(BossSerihu) },
		{ EffectConst.EFFECT_TYPE.Aura, typeof(AuraMove) },
		{ EffectConst.EFFECT_TYPE.MagicSacle, typeof(MoveMagicSacle) },
		{ EffectConst.EFFECT_TYPE.SkillAwakening, typeof(SkillAwakening) },
		{ EffectConst.EFFECT_TYPE.Lightning, typeof(Effect_Lightning) },
		{ EffectConst.EFFECT_TYPE.Hadou, typeof(Hadou) },
		{ EffectConst.EFFECT_TYPE.HadouUpper, typeof(HadouUpper) },
		{ EffectConst.EFFECT_TYPE.Freeze, typeof(Freeze) },
		{ EffectConst.EFFECT_TYPE.FreezeCloud, typeof(FreezeCloud) },
		{ EffectConst.EFFECT_TYPE.FreezeBarn, typeof(FreezeBarn) },
		{ EffectConst.EFFECT_TYPE.Icicle, typeof(Icicle) },
		{ EffectConst.EFFECT_TYPE.AxShot, typeof(AxShot) },
		{ EffectConst.EFFECT_TYPE.DoramuThrown, typeof(DoramuThrown) },
		{ EffectConst.EFFECT_TYPE.LvUp, typeof(LvUpMove) },
		{ EffectConst.EFFECT_TYPE.SkillLvUp, typeof(LvUpMove) },
	};

	private static EnemyMove enemy;
	private static EnemyLeader leader;
	private static EnemyWeapon weapon;
	private static HitMain hit;
	private static ItemMove item;
	private static EffectTreasure treasure;
	private static ShotMain shot;

	public static EnemyMove Enemy { get { Register(); return enemy; } }
	public static EnemyLeader Leader { get { Register(); return leader; } }
	public static EnemyWeapon Weapon { get { Register(); return weapon; } }
	public static HitMain Hit { get { Register(); return hit; } }
	public static ItemMove Item { get { Register(); return item; } }
	public static EffectTreasure Treasure { get { Register(); return treasure; } }
	public static ShotMain Shot { get { Register(); return shot; } }

	/// <summary>
	/// Creates and registers every template once. After Engine.Reset() has destroyed the templates,
	/// the next call builds them again.
	/// </summary>
	public static void Register()
	{
		// The shot is made last: a destroyed template compares equal to null.
		if (shot != null) {
			return;
		}
		for (int i = 0; i < HeroClasses.Length; i++) {
			Hero((SkillStatusFixingManager.CHARA_KIND)i, HeroClasses[i]);
		}
		foreach (object[] boss in Bosses) {
			Boss(boss[0].ToString(), (Type)boss[1], (string)boss[2]);
		}
		for (int i = 0; i < (int)EffectConst.EFFECT_TYPE.Num; i++) {
			Effect((EffectConst.EFFECT_TYPE)i);
		}
		StatusIcons();
		enemy = EnemyTemplate<EnemyMove>("Enemy");
		leader = EnemyTemplate<EnemyLeader>("EnemyLeader");
		weapon = Template<EnemyWeapon>("EnemyWeapon", "enemy_shot");
		hit = Template<HitMain>("Hit", null);
		Collider(hit.gameObject, 100);
		item = Template<ItemMove>("Item", "money1");
		Sprite(Obj(item, "Sparkle"), "kirakira");
		treasure = TreasureTemplate();
		Paths();
		shot = Template<ShotMain>("Shot", "shot");
		Collider(shot.gameObject, 30);
	}

	/// <summary>
	/// A hero: its CharaBase subclass and animeBase on the root; the clips play on the SmoothMoves
	/// animation of the child "Bone Animation" (bones Base, body, weapon) from its clip file. The
	/// status, skill table and kind are set by the code (CharaBase.firstSetting, PlayerManager).
	/// </summary>
	private static void Hero(SkillStatusFixingManager.CHARA_KIND kind, Type type)
	{
		GameObject go = Engine.CreatePrefab(kind.ToString());
		go.AddComponent(type);
		animeBase anime = go.AddComponent<animeBase>();
		BoneAnimation bones = Widget<BoneAnimation>(anime, "charaAnimation");
		bones.gameObject.name = "Bone Animation";
		bones.clipFile = "Animation/" + kind;
		string[] boneNames = { animeBase.BASE_NAME, animeBase.BODY_NAME, animeBase.WEAPON_NAME };
		Transform parent = bones.transform;
		foreach (string bone in boneNames) {
			parent = Child(bone, parent).transform;
		}
		bones.mBoneSource = Array.ConvertAll(boneNames, b => new AnimationBone(b));
		Widget<tk2dSprite>(anime, "shadow").SetSprite("shadow");
		Resources.RegisterPrefab("Character/" + kind, go);
	}

	/// <summary>
	/// A boss: its BossObj subclass on the root, named after its BOSS_TYPE (BossManager finds it by
	/// name), the animation with its clip file, the weak-point arrow, and its parts (trigger colliders)
	/// in AttackPoints. The slime's parts are sprites (EnemyMoveBoss); the others tint their bones.
	/// </summary>
	private static void Boss(string name, Type type, string parts)
	{
		GameObject go = Engine.CreatePrefab(name);
		BossObj boss = (BossObj)go.AddComponent(type);
		BoneAnimation anime = Widget<BoneAnimation>(boss, "animeObj");
		anime.gameObject.name = "Bone Animation";
		anime.clipFile = "Animation/" + name;
		GameObject arrow = Obj(boss, "targetOriginal");
		Sprite(arrow, "target_arrow");
		arrow.SetActive(false);
		List<EnemyMove> points = List<EnemyMove>(boss, "AttackPoints");
		foreach (string part in parts.Split(',')) {
			string[] p = part.Split(' ');
			GameObject partObj = Child(p[0], go.transform);
			partObj.transform.localPosition = new Vector3(int.Parse(p[1]), int.Parse(p[2]), 0);
			EnemyMove point;
			if (boss is BossSlime) {
				point = partObj.AddComponent<EnemyMoveBoss>();
			} else {
				point = partObj.AddComponent<BossAnimationObj>();
				Engine.Set(point, "animeName", new[] { p[0] });
			}
			Collider(partObj, 100);
			points.Add(point);
		}
		if (boss is BossSlime || boss is BossKuzira) {
			Sprite(Obj(boss, "Shadow"), "shadow");
		}
		if (boss is BossDarkKing) {
			List<GameObject> flames = List<GameObject>(boss, "flameObjectList");
			for (int i = 0; i < points.Count; i++) {
				GameObject flame = Child("flame" + i, points[i].transform);
				flame.AddComponent<ParticleSystem>().loop = true;
				flames.Add(flame);
			}
		}
		Resources.RegisterPrefab("Boss/" + name, go);
	}

	/// <summary>
	/// An effect: the EffectMain subclass on the root and what that class reads (its particles,
	/// sprites and text are blank children).
	/// </summary>
	private static void Effect(EffectConst.EFFECT_TYPE type)
	{
		Type cls;
		if (!EffectClasses.TryGetValue(type, out cls)) {
			cls = typeof(Effect_NormalParticle);
		}
		GameObject go = Engine.CreatePrefab(type.ToString());
		if (cls == typeof(FrostBirst)) {
			go.AddComponent<ParticleSystem>();
		}
		EffectMain effect = (EffectMain)go.AddComponent(cls);
		if (effect is SkillSerihu || effect is BossSerihu || effect is SkillAwakening) {
			Child("Text", Obj(effect, "textBase").transform).AddComponent<TextMesh>();
		}
		if (effect is FreezeBarn) {
			List<ParticleSystem> charges = List<ParticleSystem>(effect, "freezeChargeList");
			for (int i = 0; i < 3; i++) {
				charges.Add(Child("FreezeCharge" + i, go.transform).AddComponent<ParticleSystem>());
			}
		}
		if (effect is DoramuThrown) {
			Collider(go, 60);
		}
		if (effect is Effect_Num) {
			Sprite(Obj(effect, "CriticalObject"), "critical");
		}
		Resources.RegisterPrefab("Effect/" + type, go);
	}

	/// <summary>The stun star and the attack gauge that every enemy and boss part loads.</summary>
	private static void StatusIcons()
	{
		StanStartAnime star = Template<StanStartAnime>("EnemyStanStar", "stan_star");
		Resources.RegisterPrefab("Enemy/EnemyStatusIcon/EnemyStanStar", star.gameObject);
		DisplayEnemyAttackGage gage = Engine.CreatePrefab("EnemyAttackGages").AddComponent<DisplayEnemyAttackGage>();
		Widget<tk2dClippedSprite>(gage, "attackGage").SetSprite("attack_gage");
		Widget<tk2dSprite>(gage, "attackGageBack").SetSprite("attack_gage_back");
		Widget<SpriteRenderer>(gage, "attackIcon");
		Resources.RegisterPrefab("Enemy/EnemyStatusIcon/EnemyAttackGages", gage.gameObject);
	}

	/// <summary>
	/// An enemy (EnemyMove with EnemyAnimeBase, whose tk2d animator plays a clip named after each
	/// ENEMY_TYPE) or the leader (EnemyLeader with EnemyLeaderAnimeBase, a sprite named after the
	/// type), with its shadow and a trigger collider for the hits.
	/// </summary>
	private static T EnemyTemplate<T>(string name) where T : EnemyMove
	{
		GameObject go = Engine.CreatePrefab(name);
		T enemyMove = go.AddComponent<T>();
		if (enemyMove is EnemyLeader) {
			Widget<tk2dSprite>(go.AddComponent<EnemyLeaderAnimeBase>(), "sprite").SetSprite(EnemyStatus.ENEMY_TYPE.Snake.ToString());
		} else {
			tk2dSpriteAnimator animator = Widget<tk2dSpriteAnimator>(go.AddComponent<EnemyAnimeBase>(), "charaAnime");
			animator.gameObject.AddComponent<tk2dSprite>();
			foreach (EnemyStatus.ENEMY_TYPE type in Enum.GetValues(typeof(EnemyStatus.ENEMY_TYPE))) {
				animator.clips.Add(Clip(type.ToString(), 6, tk2dSpriteAnimationClip.WrapMode.Loop, 2));
			}
		}
		GameObject shadow = Child("Shadow", go.transform);
		Sprite(shadow, "shadow");
		Engine.Set(enemyMove, "ShadowObj", shadow.AddComponent<EnemyShadow>());
		Sprite(Obj(enemyMove, "kirakira"), "kirakira");
		Collider(go, 80);
		return enemyMove;
	}

	/// <summary>The victory chest: the box, its lid and its shadow.</summary>
	private static EffectTreasure TreasureTemplate()
	{
		EffectTreasure box = Engine.CreatePrefab("Treasure").AddComponent<EffectTreasure>();
		GameObject main = Obj(box, "TreasureBoxMain");
		GameObject lid = Obj(box, "FutaObj");
		lid.transform.SetParent(main.transform, false);
		Sprite(main, "takara");
		Sprite(lid, "takara_futa");
		Sprite(Obj(box, "Shadow"), "shadow");
		return box;
	}

	/// <summary>
	/// The scene's iTween paths: BoundMove, offsets from a thrown enemy's position (EnemyMove.BoundMove
	/// adds its own shrinking hops), and TreasureMove, the chest dropping in (TreasureBoxManager space).
	/// </summary>
	private static void Paths()
	{
		iTweenPath.Register("BoundMove", new[] {
			new Vector3(0, 0, 0), new Vector3(30, 60, 0), new Vector3(60, 0, 0), new Vector3(85, 30, 0),
			new Vector3(110, 0, 0), new Vector3(125, 12, 0), new Vector3(140, 0, 0),
		});
		iTweenPath.Register("TreasureMove", new[] {
			new Vector3(0, 600, -500), new Vector3(0, 200, -500), new Vector3(0, 0, -500),
		});
	}

	/// <summary>
	/// The house search's treasures (UI_PrivateHome.originalTreasure, played by PrivateHomeDropEffect
	/// as Treasure1..Treasure8).
	/// </summary>
	public static void AddTreasureClips(tk2dSpriteAnimator animator)
	{
		if (animator.GetComponent<tk2dBaseSprite>() == null) {
			animator.gameObject.AddComponent<tk2dSprite>();
		}
		for (int i = 1; i <= 8; i++) {
			if (animator.GetClipByName("Treasure" + i) == null) {
				animator.clips.Add(Clip("Treasure" + i, 8, tk2dSpriteAnimationClip.WrapMode.Once, 4));
			}
		}
	}

	private static tk2dSpriteAnimationClip Clip(string name, float fps, tk2dSpriteAnimationClip.WrapMode mode, int frames)
	{
		string[] names = new string[frames];
		for (int i = 0; i < frames; i++) {
			names[i] = name + "_" + i;
		}
		return new tk2dSpriteAnimationClip(name, fps, mode, names);
	}

	private static T Template<T>(string name, string sprite) where T : Component
	{
		GameObject go = Engine.CreatePrefab(name);
		if (sprite != null) {
			Sprite(go, sprite);
		}
		return go.AddComponent<T>();
	}

	// A serialized widget field of a template: the blank child the engine stand-in filled in when the
	// component was added, or one made here (the stand-in does not fill while a scene is being built).
	private static T Widget<T>(Component owner, string field) where T : Component
	{
		T widget = Engine.Get<T>(owner, field);
		if (widget == null) {
			widget = Child(field, owner.transform).AddComponent<T>();
			Engine.Set(owner, field, widget);
		}
		return widget;
	}

	private static GameObject Obj(Component owner, string field)
	{
		GameObject go = Engine.Get<GameObject>(owner, field);
		if (go == null) {
			go = Child(field, owner.transform);
			Engine.Set(owner, field, go);
		}
		return go;
	}

	private static List<T> List<T>(Component owner, string field)
	{
		List<T> list = Engine.Get<List<T>>(owner, field);
		if (list == null) {
			list = new List<T>();
			Engine.Set(owner, field, list);
		}
		return list;
	}

	private static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	private static void Sprite(GameObject go, string name)
	{
		go.AddComponent<tk2dSprite>().SetSprite(name);
	}

	// A trigger box of the given size: hits (HitMain) and enemies meet through OnTriggerEnter2D.
	private static void Collider(GameObject go, float size)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(size, size);
	}
}
