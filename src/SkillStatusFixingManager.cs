/*
 * Builds the fixed skill tables for seven playable characters when the component wakes, and
 * exposes them through a static handle. Awake fills one list with a SkillFixingBase per character.
 * Each one is initialised with skillInit, given a name, icon and description, then receives six
 * AddSkillData calls, so every character has skill indices 0 to 5. Callers reach the tables
 * through getInstance and getSkillData, which turns a CHARA_KIND into a list index; this depends
 * on the list order matching the enum.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillStatusFixingManager : MonoBehaviour {
	/// <summary>
	/// Same value as the rate given to every regular skill in Awake, and the same number the drop
	/// loader in CsvLoadBase compares with to split fixedness entries from the others.
	/// </summary>
	public const float MAX_PAR = 1000f;	//１０００%で

	/// <summary>
	/// Values 0 to 6 double as indices into SkillDatas, in the order Awake adds the characters.
	/// </summary>
	public enum CHARA_KIND
	{
		CHARA_BRAVER = 0,	//ブレイバー
		CHARA_MAHOU,		//魔法戦士
		CHARA_SENSHI,		//戦士
		CHARA_BUDOUKA,		//武道家
		CHARA_SAMURAI,		//サムライ
		CHARA_HIME,			//姫
		CHARA_PICHAN,		//Pちゃん
		/// <summary>
		/// Equals 7, the number of characters Awake builds, and CsvLoadBase uses it as the
		/// character of a drop entry that names none. CHARA_MAX, CHARA_RANDOM (8) and NONE (100)
		/// have no list slot, so passing any of them to getSkillData throws.
		/// </summary>
		CHARA_MAX,
		CHARA_RANDOM,
		NONE = 100,

	}



	/// <summary>
	/// One entry per character, indexed by CHARA_KIND; in the shown code it is filled only in
	/// Awake.
	/// </summary>
	private List<SkillFixingBase> SkillDatas;

	/// <summary>
	/// Set to the component whose Awake ran last; stays null until one has woken.
	/// </summary>
	private static SkillStatusFixingManager main;

	/// <summary>
	/// Every character block follows the same order: new instance, skillInit, text fields, five
	/// regular skills, one special skill, then SkillDatas.Add. Skipping skillInit would make
	/// AddSkillData fail on a null list.
	/// </summary>
	void Awake() {
		main = this;
		//勇者　の魔法力

		//----------------------
		SkillFixingBase name;
		SkillDatas = new List<SkillFixingBase>();

		//----------------------
		name = new SkillFixingBase();

		//----------------------
		name.skillInit();
		// player_name and detail are display text. charaIcon holds the same strings that
		// SpecialItemBase.ItemPlaceNamePict uses for the character places.
		name.player_name = "勇者";
		name.charaIcon = "yusya";
		name.detail = "「・・・・・・」\n擅长使用剑、盾、雷魔法的魔法战士！\n效果范围适中，威力适中\n拥有多种觉醒技能。";

		//Power
		name.AddSkillData (1000,		  		0, 100, 2, "挥斩"	, "斩击敌人"	, new SkillFixingBase.Awakening_Skill( 10, 1 , 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ) );
		// Arguments are rate, max delay, power, area, name, detail and awakening (base chance,
		// chance per level, base power, power per level, kind). For the skill above, awakening
		// 10/1/200/5 gives chance 13 and power 215 at level 3, and 20 and 250 from level 10 on.
		name.AddSkillData (1000,		       5, 350, 3, "V挥斩"	, "V字形斩击"	,new SkillFixingBase.Awakening_Skill( 10, 1, 5, 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN ) );
		name.AddSkillData (1000,		      13, 800, 4, "冲撞"	, "突击，对直线上的敌人造成伤害"	,new SkillFixingBase.Awakening_Skill( 10, 1, 15 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN ));
		name.AddSkillData (1000,		      20, 1200, 4, "盾突击"	, "用盾狂揍敌人后扔出去"	,new SkillFixingBase.Awakening_Skill( 15, 2, 20, 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN ));
		name.AddSkillData (1000,		      30, 1750, 5, "如雷"	, "三角斩之后接雷击"	,new SkillFixingBase.Awakening_Skill( 15, 2, 250 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		//特殊技能
		name.AddSkillData (0, 	  7,  2900, 10, "雷电破"	, "用带有雷电的剑打出强力的一击" ,new SkillFixingBase.Awakening_Skill( 30, 3, 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ),SkillFixingBase.SKILL_TARGET.NONE , true);


		// The sixth skill, at index 5, is each character's special: rate 0, special flag true and
		// target NONE, unlike the five regular skills at rate 1000.
		SkillDatas.Add (name);
	
		//----------------------
		name = new SkillFixingBase();

		//----------------------
		name.skillInit();
		// Same layout as the first character; this one lands at list index 1, matching
		// CHARA_MAHOU.
		name.player_name = "魔法师";
		name.charaIcon = "mahou";
		name.detail = "「擅长冰与风魔法」\n适合远距离大范围攻击的魔法师\n擅长降低敌人攻击力。";
		//Power
		name.AddSkillData (1000,		0, 120, 4, "寒冰球"	, "发射寒冷的魔法球"			,new SkillFixingBase.Awakening_Skill( 10, 1 , 3 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN ));
		name.AddSkillData (1000,		6, 360, 4, "寒冰连射"	, "寒冰球３连射"				,new SkillFixingBase.Awakening_Skill( 10, 1 , 4 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN ));
		name.AddSkillData (1000,		17, 950, 5, "寒冰云"	, "用寒冷的云雾包裹住敌人"		,new SkillFixingBase.Awakening_Skill( 10, 1 , 5 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN ));
		name.AddSkillData (1000,		20, 1200, 3, "炸裂"	, "将敌人集中在一处之后炸开"	,new SkillFixingBase.Awakening_Skill( 15 , 2 , 5 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN ));
		name.AddSkillData (1000,		25, 1900, 4, "冰碾术"	, "用冻结的冰球碾压敌人"		,new SkillFixingBase.Awakening_Skill( 15, 2 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		//特殊技能
		name.AddSkillData (0,		10, 2300, 10, "冰风暴"	, "一定时间内引发强烈的暴风雪" 	,new SkillFixingBase.Awakening_Skill( 30, 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ),SkillFixingBase.SKILL_TARGET.NONE , true);


		SkillDatas.Add (name);
		//----------------------
		name = new SkillFixingBase();

		//----------------------
		name.skillInit();
		// List index 2, matching CHARA_SENSHI; the next blocks take indices 3 to 6 in CHARA_KIND
		// order.
		name.player_name = "战士";
		name.charaIcon = "senshi";
		name.detail = "「看我一斧干翻你！」\n无脑狂砍，从头莽到尾！脑子里都是肌肉的战士！\n攻击威力不是特别高但攻击范围相当优秀\n擅长降低敌人防御。";
		//Power
		name.AddSkillData (1000,       0, 100, 4, "斧击"		, "用斧头猛击敌人"				,new SkillFixingBase.Awakening_Skill( 10, 1, 10 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN ));
		name.AddSkillData (1000,      6, 425, 3, "投斧击"	, "用斧头猛砸敌人"				,new SkillFixingBase.Awakening_Skill( 10, 1, 15 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN ));
		// Area values are not bounded in this table: this regular skill has area 10, the same as
		// some specials.
		name.AddSkillData (1000,     14, 750, 10, "斧碎击"	, "用斧头用尽全力的一击"		,new SkillFixingBase.Awakening_Skill( 20, 2, 20 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN ));
		name.AddSkillData (1000,     16, 1200, 3, "W斧碾击"	, "手持双斧狂砍敌人"		,new SkillFixingBase.Awakening_Skill( 15, 2, 20 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN ));
		name.AddSkillData (1000,     25, 1800, 2, "W投斧击"	, "用复数斧头砸向敌人"			,new SkillFixingBase.Awakening_Skill( 15, 2, 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		//特殊技能
		name.AddSkillData (0 ,    10, 2300, 10, "斧陨击"	, "用斧头砸向地面，迸发碎石击打敌人"	,new SkillFixingBase.Awakening_Skill( 30, 3, 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ), SkillFixingBase.SKILL_TARGET.NONE , true);

		SkillDatas.Add (name);
		//----------------------
		name = new SkillFixingBase();

		//----------------------
		name.skillInit();
		name.player_name = "武斗家";
		name.charaIcon = "budou";
		name.detail = "「我来挑战比我更强的家伙」\n擅长各种战斗的武术家\n大多数攻击范围不大\n擅长妨碍敌人的攻击。";
		//Power
		name.AddSkillData (1000,      0, 130,  1, "正拳"	, "弱P中P"			,new SkillFixingBase.Awakening_Skill( 10, 1, 5 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN ));
		name.AddSkillData (1000,      3,  290,  2, "踢击"	, "↓弱K→强K"			,new SkillFixingBase.Awakening_Skill( 10, 2, 5 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN ));
		name.AddSkillData (1000,      6,  600,  4, "背负投"	, "→强P"				,new SkillFixingBase.Awakening_Skill( 20, 2, 30 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN ));
		name.AddSkillData (1000,     15, 1150,  3, "烈波动手"	, "↓↘→↓↘→强P"			,new SkillFixingBase.Awakening_Skill( 15, 2, 20 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN  ));
		name.AddSkillData (1000,     25, 2230,  2, "波动龙裂破"	, "↓↙←↓↙←强P"			,new SkillFixingBase.Awakening_Skill( 15, 2, 250 , 10 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		//特殊技能
		name.AddSkillData (0 ,      7, 2000, 15,"真空龙卷脚"	, "↓↙←↓↙←强K中K小K(能量槽MAX)"	,new SkillFixingBase.Awakening_Skill( 30, 3, 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ), SkillFixingBase.SKILL_TARGET.NONE , true);

		SkillDatas.Add (name);
		//----------------------
		name = new SkillFixingBase();

		//----------------------
		name.skillInit();
		name.player_name = "武士";
		name.charaIcon = "samurai";
		// Every awakening in this block is CRITICAL, including the special.
		name.detail = "「见识一下天下无双流吧」\n在刀与剑碰撞的火花之中迸发的武士之魂!\n拥有最高的攻击力，最小的攻击范围\n觉醒技能只有会心！";
		//Power
		name.AddSkillData (1000,      0, 180,  1, "斩"	, "普通斩击是也"			,new SkillFixingBase.Awakening_Skill( 10, 1, 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		name.AddSkillData (1000,      8, 450,  2, "连牙"	, "3段连续突刺是也"				,new SkillFixingBase.Awakening_Skill( 10, 1, 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL )  );
		name.AddSkillData (1000,     11, 850,  2, "龙断"	, "上挑斩是也"	,new SkillFixingBase.Awakening_Skill( 10, 1, 250 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		name.AddSkillData (1000,     18, 1190,  3, "地狱坠"	, "一刀两断是也"			,new SkillFixingBase.Awakening_Skill( 15, 2, 250 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		name.AddSkillData (1000,     30, 2515,  3, "乱风"	, "二刀流刀法是也"			,new SkillFixingBase.Awakening_Skill( 15, 2, 300 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		//特殊技能
		name.AddSkillData (0 ,     15, 3500,  7,"天下无双剑"	, "天下无双流的绝对奥义是也！", new SkillFixingBase.Awakening_Skill( 30, 3, 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ),SkillFixingBase.SKILL_TARGET.NONE , true);

		SkillDatas.Add (name);
		//----------------------
		name = new SkillFixingBase();

		//----------------------
		name.skillInit();
		name.player_name = "公主";
		name.charaIcon = "hime";
		name.detail = "「战斗中亦不可失去高雅！」\n使用王家传承的魔法之枪的公主\n擅长在中距离用枪进行攻击\n拥有多种觉醒技能。";

		//Power
		name.AddSkillData (1000,      0, 120,  1, "投枪"		, "将枪投出攻击敌人"		,new SkillFixingBase.Awakening_Skill( 10, 1, 4 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN ));
		name.AddSkillData (1000,      6, 300,  4, "挥枪术"		, "挥动长枪进行广范围攻击"				,new SkillFixingBase.Awakening_Skill( 10, 1, 10 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN ));
		name.AddSkillData (1000,     13, 840,  1, "加特林投枪术"	, "投出无数的枪"	,new SkillFixingBase.Awakening_Skill( 10, 1, 4 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN ));
		name.AddSkillData (1000,     30, 1300,  5, "旋枪术"	, "强烈的旋转攻击，副作用是会头晕"			,new SkillFixingBase.Awakening_Skill( 15, 2, 25 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN ));
		name.AddSkillData (1000,     35, 2560,  2, "龙卷枪"		, "钻头一般的旋转攻击！"			,new SkillFixingBase.Awakening_Skill( 15, 2, 25 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN ));
		//特殊技能
		name.AddSkillData (0,     15, 2400,  7,"冈格尼尔"	, "使用巨大的长枪打出高贵的一击！", new SkillFixingBase.Awakening_Skill( 30, 3, 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ),SkillFixingBase.SKILL_TARGET.NONE , true);

		SkillDatas.Add (name);
		//----------------------
		name = new SkillFixingBase();

		//----------------------
		name.skillInit();
		name.player_name = "P酱";
		name.charaIcon = "pichan";
		name.detail = "「烤鸡肉串超好吃哦！嘻ー哈ー！」\n作为志愿者从布比岛来的卖烤鸡肉串的小鸡\n擅长强力的广范围攻击\n觉醒技能略偏攻击倾向。";

		//Power
		name.AddSkillData (1000,      0, 165, 5, "喷火"		, "喷火哟！"		,new SkillFixingBase.Awakening_Skill( 10, 1, 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		name.AddSkillData (1000,     15, 1200,  3, "大桶"		, "投掷装满汽油的大桶！"	,new SkillFixingBase.Awakening_Skill( 10, 1, 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		// Regular skills need not rise in power with their index: here the third entry has lower
		// power than the second.
		name.AddSkillData (1000,     15, 950, 5,  "P酱飞空"	, "向地面喷火后飞行！"	,new SkillFixingBase.Awakening_Skill( 10, 1, 10 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN ));
		name.AddSkillData (1000,     25, 2200,  5, "石油危机"		, "撒汽油了！嘻ー哈ー！"		,new SkillFixingBase.Awakening_Skill( 15, 2, 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ));
		name.AddSkillData (1000,     20, 1800, 3,  "怒涛突击"	, "疯狂头槌之后放火！"			,new SkillFixingBase.Awakening_Skill( 15, 2, 25 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN ));
		//特殊技能
		name.AddSkillData (0, 	  20, 5000,  8, "P酱暴走"	, "吃下辣椒后放出强力火炎攻击！" ,new SkillFixingBase.Awakening_Skill( 30, 3, 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL ),SkillFixingBase.SKILL_TARGET.NONE , true);

		// Seventh and last Add, so the list ends at index 6, CHARA_PICHAN.
		SkillDatas.Add (name);

	}

	//----------------------------------

	//デバッグ用
	public static SkillStatusFixingManager getInstance()
	{
		// Returns whatever Awake last stored, or null before any instance has woken; it never
		// creates one.
		return main;
	}


	//----------------------------------
	public SkillFixingBase getSkillData( CHARA_KIND index )
	{
		// Casts the enum straight to a list index, so CHARA_HIME (5) returns the sixth table built
		// in Awake. Values from CHARA_MAX upward throw ArgumentOutOfRangeException.
		return this.SkillDatas[(int)index];
	}

	//----------------------------------
}
