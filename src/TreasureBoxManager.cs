/*
 * Grants treasure rewards and builds the result entries the UI shows for them.
 * SettingGiveDropTreasure gives every fixed reward plus one weighted random pick, and
 * SettingGiveBockTreasure turns one skill book into a skill reward. Both funnel into
 * GiveItemAndMakeResultMsg, which applies the reward to SaveLoad, starts any gold or crystal
 * pickup through ItemManager and adds a StockItemResult entry to UIManager. createTreasure
 * separately swaps in a fresh treasure-box effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TreasureBoxManager : TreasureBoxDataBase {

	[SerializeField]private EffectTreasure originalTreasureObj;
	[SerializeField]private iTweenPath treasurePath;
	private static TreasureBoxManager main;

	private EffectTreasure nowTreasure;
	// Use this for initialization
	void Start () {
		main = this;
	}
	
	//==================================================
	public static TreasureBoxManager GetInstance(){ return main; }

	//==================================================
	public void createTreasure(bool bonus){
		// Only one box exists at a time; the previous one is destroyed before the new copy is
		// parented here.
		if(nowTreasure != null){
			Destroy(nowTreasure.gameObject);
			nowTreasure = null;
		}
		nowTreasure = Instantiate(originalTreasureObj);
		nowTreasure.transform.parent = transform;

		// A bonus box is shown three times larger.
		if(bonus){
			nowTreasure.transform.localScale = new Vector3(3,3,3);
        }else{
            nowTreasure.transform.localScale = new Vector3(1, 1, 1);
        }
	}

    //===========================================================================
	public void SettingGiveDropTreasure(List<TreasureData> tresureList, List<TreasureData> fixednessTreasureList)
    {
        List<TreasureData> giveItemList = new List<TreasureData>();

        // Fixed rewards are always granted, and they are handled before the random one.
        foreach (var fix in fixednessTreasureList)
        {
            giveItemList.Add(fix);
        }
        //==================================================
		float allPar = tresureList.Select(d => d.itemPar).Sum();


        Library.LogNumber("====allPar " + allPar, 11);

		float randomVal = UnityEngine.Random.Range(0, allPar);

        Library.LogNumber("====randomVal " + randomVal, 11);

		float nowVal = 0;
		foreach(var t in tresureList)
		{
			nowVal += t.itemPar;


			if(randomVal <= nowVal){
                giveItemList.Add(t);
				break;
			}
		}


        Library.LogNumber("====giveItemList.count " + giveItemList.Count, 11);

        foreach (var g in giveItemList)
        {
            GiveItemAndMakeResultMsg(g);
        }

        GameManager.getInstance().specialItemDataBase.UpdateSpecialItemData();

    }

    //===========================================================================
    public int SettingGiveBockTreasure(SkillStatusFixingManager.CHARA_KIND charakind,int bockKind)
    {
        UIManager.getInstance().ClearItemResultData();

        // Book kind n grants skill id n + 1, while the book taken away afterwards is indexed by n
        // itself.
        int tresure_kind = bockKind + 1;
        int maxVal = 0;
		
        // Positional arguments: weight 0, itemVal taken from maxVal (which is 0 here), and
        // itemMaxVal 100.
        TreasureData tresure = new TreasureData(ITEM_KIND.ITEM_SKILL, tresure_kind, 0, maxVal, 100, charakind);

		// The result is the awakening points added when the skill was already learned, and 0 for a
		// newly learned skill.
		int res_val = GiveItemAndMakeResultMsg(tresure);

        tresure = null;
        // One book of bockKind is taken away by adding -1, after the reward has been applied.
        SaveLoad.MaterialData.AddSkillBock(bockKind, -1);

        return res_val;
    }

    //==================================================
	private int GiveItemAndMakeResultMsg(TreasureData treasure)
    {
        // kind starts as ITEM_CHARA and stays that way for item kinds the switch does not handle,
        // such as ITEM_EVOL_STONE. Those kinds produce an entry with empty texts and return 0.
        ITEM_KIND kind = ITEM_KIND.ITEM_CHARA;
        string title = string.Empty;
        string msg = string.Empty;

        int now_val = 0;
		int last_val = 0;

        string result_msg = string.Empty;
        string item_icon = string.Empty;
        bool isNew = false;

        // times_val defaults to the raw itemVal; the gold and crystal branches replace it with the
        // amount actually given.
        int times_val = treasure.itemVal;
		int skill_add_val = 0;
		
        switch (treasure.itemKind)
        {
            case ITEM_KIND.ITEM_GOLD:
				
				int moneyVal = treasure.itemVal;
				
				// Gold is adjusted by CalculationAddGold before anything else uses it, so the
				// title, the save data and the pickup all use the adjusted amount.
				moneyVal = (int)SaveLoad.MaterialData.CalculationAddGold(moneyVal, 1000);

                times_val = moneyVal;

				kind = ITEM_KIND.ITEM_GOLD;
                title = moneyVal.ToString() + "G";
                msg = "金钱。\n可用于升级技能等级！";

                // Both balances are read before addGold, so now_val is the old balance and
                // last_val the new one.
                now_val = (int)SaveLoad.MaterialData.getGold();
                last_val = (int)(SaveLoad.MaterialData.getGold() + moneyVal);

				SaveLoad.MaterialData.addGold(moneyVal);
                // Gold only goes into ItemManager's pending total; its coins are spawned later by
                // CreateWaitMaterial, unlike crystals below.
                ItemManager.getInstance().SettingWaitMaterial(moneyVal, ItemMove.ITEM_TYPE.GOLD);
				
				item_icon = "money";
                break;

            case ITEM_KIND.ITEM_CRISTAL:
				
				int cristalVal = treasure.itemVal;

				SaveLoad.MaterialData.AddCristal(cristalVal);

                times_val = cristalVal;

				kind = ITEM_KIND.ITEM_CRISTAL;
				title = cristalVal.ToString() + "こ";
				msg = "贵重的资源。\n可用于转城堡扭蛋或重置任务Lv等！\n";

				// Crystal has already been added, so the old balance is recovered by subtracting
				// the amount back.
				now_val = (int)(SaveLoad.MaterialData.GetCristal() - cristalVal);
				last_val = (int)SaveLoad.MaterialData.GetCristal();

                // Crystal pickups spawn immediately and count into AllCristal.
                ItemManager.getInstance().createItem(Vector3.zero, cristalVal, ItemMove.ITEM_TYPE.CRISTAL, false);
				
				item_icon = "cristal";
                break;

            case ITEM_KIND.ITEM_KEY:
				
				int key_kind = treasure.itemId;
				int key_val = treasure.itemVal;

				kind = ITEM_KIND.ITEM_KEY;
                // key_kind indexes both name arrays, so it must be 0 to 4.
                title = SKILL_BOCK_NAMES[key_kind] + key_val + "こ";
                msg = TREASURE_DETAILS[key_kind];

				now_val = (int)SaveLoad.MaterialData.GetSkillBock(key_kind);
				last_val = (int)(SaveLoad.MaterialData.GetSkillBock(key_kind) + key_val);

				SaveLoad.MaterialData.AddSkillBock(key_kind,key_val);


                item_icon = "takara";
                break;

            case ITEM_KIND.ITEM_SKILL:
				int tmp_chara = (int)treasure.charaKind;

				// CHARA_RANDOM picks uniformly from the saved player id list. With int arguments
				// Random.Range excludes Count, so every index is in range; the list must not be
				// empty.
				if(treasure.charaKind == SkillStatusFixingManager.CHARA_KIND.CHARA_RANDOM){
					
					List<int> playerIdList = SaveLoad.get_player_Id_List();
                    tmp_chara = playerIdList[UnityEngine.Random.Range(0,playerIdList.Count)];
					
				}

                SkillFixingBase skillData = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)tmp_chara);

                int skill_kind = treasure.itemId;

                int add_val = 0;


				// An unlearned skill (level 0 or below) gets a flat 100 and is marked new.
				// Otherwise the points come from CalculationAddSkillAwakeningPoint and are also
				// returned to the caller.
				if(SaveLoad.get_skill_Level(tmp_chara,skill_kind) <= 0)
                {
                    add_val = 100;
                    isNew = true;
                }else
                {
                    add_val = SaveLoad.CalculationAddSkillAwakeningPoint(tmp_chara,skill_kind);

                    skill_add_val = add_val;
                }

				int before_val = SaveLoad.GetSkillAwakeningPar(tmp_chara,skill_kind);

				
				// level_up selects the message: 1 means newly learned, 2 means limit broken. Any
				// other value adds neither a message nor a parameter-window entry.
				int level_up = SaveLoad.AddSkillAwakeningPar(tmp_chara,skill_kind,add_val);
				

                string name = skillData.getSkillName(skill_kind);
                string player_name = skillData.player_name;
                string skill_exp = skillData.getSkillDetail(skill_kind);
                string fixeds = string.Empty;

				bool isBreakLimit = false;
				bool isNewGet = false;

				switch(level_up)
				{
				case 1:
					result_msg = "学会技能！";
					isNewGet = true;
					break;

				case 2:
					result_msg = "技能突破极限！";
					isBreakLimit = true;
					break;
				}

				if(isBreakLimit || isNewGet){
					MakeSpecialItemParameterWindow.AddSkillData((SkillStatusFixingManager.CHARA_KIND)tmp_chara,skill_kind,isBreakLimit,isNewGet);
				}

                kind = ITEM_KIND.ITEM_SKILL;
                title = "[" + player_name + "]" + name + " " + add_val + "%";
                msg = skill_exp + fixeds;

                now_val = before_val;
                last_val = before_val + add_val;


				item_icon = skillData.charaIcon;
                break;

            case ITEM_KIND.ITEM_SPECIAL:
                int itemIdKind = treasure.itemId;

                Library.LogNumber("itemId " + itemIdKind, 11);

                SpecialItemBase itemData = GameManager.getInstance().specialItemDataBase.GetItemData(itemIdKind);

                int itemPar = 0;

                Save_SpecialItemStatus specialData = SaveLoad.MySystemData.GetSpecialItemToId(itemIdKind);
				int itemLevel = 0;
				
				if(specialData != null){
                    itemPar = specialData.itemPar;
					itemLevel = specialData.itemLevel;
				}

                int addVal = 0;

				// Level 0, or no saved record, grants 100. Higher levels grant a base of 100 /
				// (level + 1) plus a random bonus below that base; for example, level 3 gives 25
				// plus 0 to 24, so 25 to 49.
				if (itemLevel == 0)
                {
                    addVal = 100;
                    result_msg = "获得道具！";
                    isNew = true;
                }
                else
                {
                    addVal = 100 / (itemLevel + 1);
                    addVal += UnityEngine.Random.Range(0, addVal);

                    result_msg = "道具LvUP！";
                    skill_add_val = addVal;
                }


                kind = ITEM_KIND.ITEM_SPECIAL;
                title = itemData.name + " " + addVal + "%";
                msg = itemData.details;

                // Every × in the item details is replaced by the item's power value.
                msg = msg.Replace("×", itemData.power + string.Empty);

                now_val = itemPar;
                last_val = itemPar + addVal;

                item_icon = itemData.itemIcon;

                SaveLoad.MySystemData.AddSpecialItem(itemIdKind,addVal);
    
				break;
        }


        // One result entry is added per reward. SettingGiveBockTreasure clears the list first, but
        // SettingGiveDropTreasure does not.
        UIManager.getInstance().AddItemResultData(new StockItemResult.ItemResultBase(kind, title, msg, times_val, treasure.itemId,isNew,result_msg,item_icon));
        
        return skill_add_val;
    }
}
