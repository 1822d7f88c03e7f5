/*
 * Holds the shared display strings, the item-kind enum and the TreasureData record used to
 * describe treasure rewards; TreasureBoxManager inherits from this class. The two name arrays are
 * indexed by skill-book kind, so valid kinds are 0 to 4.
 */
using UnityEngine;

public class TreasureBoxDataBase : MonoBehaviour {

	public static string[] SKILL_BOCK_NAMES = new string[] { "技能书Lv1", "技能书Lv2", "技能书Lv3", "技能书Lv4", "奥义书" };
    public static string[] TREASURE_DETAILS = new string[] { "技能书Lv1", "技能书Lv2", "技能书Lv3", "技能书Lv4", "奥义书" };

	public static string EVOL_ITEM_NAME = "Lv种子";
	public static string MONEY_NAME = "金币";
    public static string ITEM_SPECIAL_NAME = "道具";

    public const int TRESURE_KIND_MAX = 3;

    //=========================================================================
	public enum ITEM_KIND{
	    ITEM_NOEN = 0,
	    ITEM_SKILL = 1,
        ITEM_CHARA = 2,
        ITEM_GOLD = 3,
        ITEM_KEY = 4,
        ITEM_EVOL_STONE = 5,
        ITEM_SPECIAL = 6,
        ITEM_CRISTAL = 7,
	};

    //=========================================================================
	public class TreasureData{
        public ITEM_KIND itemKind;
	    public int itemId;
	    public float itemPar;
	    public int itemVal;
	    public int itemMaxVal;
        public SkillStatusFixingManager.CHARA_KIND charaKind;

        /// <summary>
        /// itemPar is the relative weight in weighted draws, and itemVal is the amount given. For
        /// skill rewards, itemId is the skill kind and charaKind picks the character, with
        /// CHARA_RANDOM choosing one at grant time.
        /// </summary>
        public TreasureData(ITEM_KIND item, int id, float par, int val = 0, int maxVal = 0, SkillStatusFixingManager.CHARA_KIND chara = SkillStatusFixingManager.CHARA_KIND.NONE)
        {
	        itemKind =item;
	        itemId = id;
	        itemPar = par;
	        itemVal =val;
            Library.LogNumber("TreasureData itemVal " + itemVal, 14);
	        itemMaxVal = maxVal;
	        charaKind = chara;
	    }
	};
};
