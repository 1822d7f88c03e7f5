/*
 * Describes one special item whose fields are set once by the constructor, together with display
 * tables for each place and a rank-to-colour lookup.
 */
using UnityEngine;

public class SpecialItemBase {
	/// <summary>
	/// Parameters arrive in a different order from the fields: details is seventh and the place is
	/// eighth, so callers must follow this signature.
	/// </summary>
	public SpecialItemBase( int idVal  , string nameVal , float powerVal , string itemIconVal , SPECIAL_ITEM_TYPE specialItemTypeVal , SkillStatusFixingManager.CHARA_KIND charaKindVal , string detailsVal , SPECIAL_ITEM_PLACE item_prace , int RankVal   )
	{
		this.id = idVal;
		this.name = nameVal;
		this.details = detailsVal;
		this.itemIcon = itemIconVal;
		this.power = powerVal;
		this.specialItemType = specialItemTypeVal;
		this.charaKind = charaKindVal;
		this.Special_Item_Place = item_prace;
		this.Rank = RankVal;
	}


	//enum----

	public enum SPECIAL_ITEM_PLACE
	{
		/// <summary>
		/// Order differs from CHARA_KIND: SENSHI comes before MAHOU here, so a value of one enum
		/// does not equal the matching character's value in the other.
		/// </summary>
		PRIVATE = 0,
		BREAVER,
		SENSHI,	
		MAHOU,	
		BUDOUKA,
		SAMURAI,
		HIME	,
		PICHAN	,
		//planet---------
		GRASS,	
		CAVE	,
		SEA		,
		GRAVE	,
		DARK_CASTLE,
		//boss
		SLIME	,
		GOLEM	,
		KUZIRA	,
		HONE	,
		DRAGON	,

		/// <summary>
		/// NUM equals 18, the length of both lookup arrays below, which are indexed by these
		/// values.
		/// </summary>
		NUM		,
	};

	public enum SPECIAL_ITEM_TYPE
	{

		DAMAGE_ADD,	//ダメージ
		ATTACK_UP,	//攻撃速度up
		TIME_UP,	//時間
		MONEY_UP,	//マネー効果
		EXP_UP,		//経験値
		CRITICAL_UP,//クリティカル
		
	}


	//--表示用-------
	public static string[]  ItemPlaceNameText = {
		"民家扭蛋",
		"城堡扭蛋",
		"城堡扭蛋" , 
		"城堡扭蛋" , 
		"城堡扭蛋" , 
		"城堡扭蛋" , 
		"城堡扭蛋" , 
		"城堡扭蛋" , 
		"草原" , 
		"洞穴" , 
		"海洋" , 
		"墓地" ,
		"魔王城" ,
		//BOSS
		"史莱姆" ,
		"巨像兵" ,
		"霍耶朗格" ,
		"阿修罗骸" ,
		"魔王" 
	};

	/// <summary>
	/// The character places use the same strings as charaIcon in SkillStatusFixingManager. All
	/// planet places share one name, and all boss places share another.
	/// </summary>
	public static string[] ItemPlaceNamePict = {
		"taru",
		"yusya",
		"senshi" , 
		"mahou" , 
		"budou" , 
		"samurai" , 
		"hime" , 
		"pichan" , 
		"ene_slime_g1" , 
		"ene_slime_g1" , 
		"ene_slime_g1" , 
		"ene_slime_g1" ,
		"ene_slime_g1" ,
		//BOSS
		"slimeKing" ,
		"slimeKing" ,
		"slimeKing" ,
		"slimeKing" ,
		"slimeKing" 
	};

	//----------------
	public int id {get; private set; }
	public string name { get; private set; }
	public string details{ get; private set; }
	public string itemIcon{ get; private set; }
	public float power { get; private set; }
	public int Rank{ get; private set; }
	public SPECIAL_ITEM_TYPE specialItemType{ get; private set; }
	public SkillStatusFixingManager.CHARA_KIND charaKind{ get; private set; }
	public SPECIAL_ITEM_PLACE Special_Item_Place { get; private set; }

	//---------------------


	//----------------------
	//ランクによっての色のつけ方
	//----------------------
	public static string MakeRankColor( int rank )
	{
		// Ranks 0 to 5 map to GameConst.REA_1 through REA_6; any other rank, negative ones
		// included, returns an empty string.
		string rankStr = string.Empty;

		switch (rank) {
		case 0:
			rankStr = GameConst.REA_1;
			break;
		case 1:
			rankStr = GameConst.REA_2;
			break;
		case 2:
			rankStr = GameConst.REA_3;
			break;
		case 3:
			rankStr = GameConst.REA_4;
			break;
		case 4:
			rankStr = GameConst.REA_5;
			break;
		case 5:
			rankStr = GameConst.REA_6;
			break;
		}

		return rankStr;
	}
}
