/*
 * Holds one character's display text and an ordered list of skill records, along with the
 * awakening-effect model and its label tables. skillInit must run before AddSkillData because it
 * creates the list. The order of the AddSkillData calls fixes the index that every getter takes,
 * and an index outside the list throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillFixingBase {
	//	魔法スキルの確率補正

	public class SkillData {
		public int skill_percents;
		public float skill_max_delays;
		public int skillPower;
		public int skill_Area;
		public string Name;
		public string skill_details;
		public Awakening_Skill skill_Awakening;
		public SKILL_TARGET skill_Target;
		public bool skill_SpecialFlags;
	}
	public string player_name;//名前
	public string detail;   //プレイヤー説明
	public string charaIcon;//npass
	private List<SkillData> skilldatas;

	public enum SKILL_TARGET {
		NONE,
		BOSS,
	}


	//----------------------------------------------------------
	public enum AWAKENING_SKILL_KIND {
		NONE,
		STAN,		//昏迷
		CRITICAL,	//暴击
		ATK_DOWN,	//攻撃低下
		DEF_DOWN,	//防御低下
	}

	/// <summary>
	/// Awakening effect whose chance and power grow linearly with level, capped at 10. For example,
	/// base 10 and add 1 give 13 at level 3 and 20 at level 15. Levels below zero are not clamped.
	/// </summary>
	public class Awakening_Skill {
		public Awakening_Skill( int basePer , int addper , int basePower , int addPower , AWAKENING_SKILL_KIND kind  )
		{
			this.basePercent = basePer;
			this.addPercent = addper;
			this.basePower = basePower;
			this.addPower = addPower;
			this.kind = kind;
		}
		public int basePercent { get; private set;}
		public int addPercent { get; private set;}
		public int basePower { get; private set;}
		public int addPower { get; private set;}
		public AWAKENING_SKILL_KIND kind { get; private set;}


		public int GetPercent( int level )
		{
			if ( level >= 10) {
				level = 10;
			}

			return this.basePercent + this.addPercent * level;
		}
		public int GetPower( int level )
		{
			if ( level >= 10) {
				level = 10;
			}

			return this.basePower + this.addPower * level;
		}
	}

	/// <summary>
	/// Indexed by the numeric value of AWAKENING_SKILL_KIND: five entries for five kinds, with NONE
	/// giving an empty string. AWAKENING_SKILL_DETAIL below follows the same order.
	/// </summary>
	public static string[] AWAKENING_SKILL_NAME = {
		string.Empty,
		"昏迷",
		"暴击",
		"降攻",
		"降防"
	};

	public static string[] AWAKENING_SKILL_DETAIL = {
		string.Empty,
		"一定几率使敌人的攻击槽停止一段时间",
		"一定几率造成约2倍的伤害",
		"一定几率降低敌人的攻击力",
		"一定几率增加敌人受到的伤害"
	};
	//----------------------------------------------------------


	//魔法データ
	public void skillInit()
	{
		// Replaces any earlier list, so calling it again drops every skill already added.
		skilldatas = new List<SkillData>();
	}

	/// <summary>
	/// The optional target and special flag default to NONE and false. The awakening object is
	/// stored as a reference, so instances passed in are shared, not copied.
	/// </summary>
	public void AddSkillData( int percents , float max_delays , int Power , int area , string name , string detail , Awakening_Skill awakening , SKILL_TARGET skill_Target = SKILL_TARGET.NONE , bool special = false) {

		SkillData skill = new SkillData();
		skill.skill_percents = percents;
		skill.skill_max_delays = max_delays;
		skill.skillPower = Power;
		skill.skill_Area = area;
		skill.Name = name;
		skill.skill_details = detail;
		skill.skill_Awakening = awakening;
		skill.skill_Target = skill_Target;
		skill.skill_SpecialFlags = special;

		skilldatas.Add (skill);
	}


	//魔法データ
	public SkillData GetSkillData( int index )
	{
		return this.skilldatas[index];
	}


	public string getSkillName(int index)
	{
		return skilldatas[index].Name;
	}

	public string getSkillDetail(int index)
	{
		return skilldatas[index].skill_details;
	}

	public int getSkillPower(int index)
	{
		return skilldatas [index].skillPower;
	}

	public bool getSpecial(int index)
	{
		return skilldatas [index].skill_SpecialFlags;
	}

	public SKILL_TARGET getSkillTarget(int index) {
		return skilldatas [index].skill_Target;
	}

	public float getSkillFixingPar(int index) {

		// The integer rate is widened to float here; getSkillFixingDelay returns its float
		// unchanged.
		float par = skilldatas[index].skill_percents;

		return par;
}

	public float getSkillFixingDelay(int index) {

		float delay = skilldatas[index].skill_max_delays ;
		return delay;
}

	public int getSkillNum()
	{
		return skilldatas.Count;
	}

	public Awakening_Skill GetAwakening( int index )
	{
		return skilldatas[index].skill_Awakening;
	}

}
