/*
 * Loads the special item master CSV into itemDatas, one SpecialItemBase per row. It then builds a
 * SpecialItemStatus and fills its totals. Queries combine the master rows with save records to
 * give level-scaled power and collection percentages. The getters return totals cached in
 * SpecialItemStatus, so UpdateSpecialItemData must run again after item levels change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialItemDataBase {
	private SpecialItemStatus specialItemStatus;

	public List<SpecialItemBase> itemDatas{ get; private set; }

    public const string replaceText = "×";

	/// <summary>
	/// 特殊アイテムのデータを用意する
	/// </summary>
	public SpecialItemDataBase() {

		itemDatas = new List<SpecialItemBase>();
		// The asset must exist: if the load yields null, the ToString call throws.
		TextAsset _obj = Resources.Load(string.Format("Master/{0}", "specialItem_master")) as TextAsset;
		ArrayList readArray = Library.ConvertCSV(_obj.ToString());
		foreach (ArrayList line in readArray) {
			// Columns map by position. Column 2 is parsed with the invariant culture, so "1.5"
			// reads the same in any locale. The enum columns 4, 5 and 7 ignore case. Any malformed
			// field throws and stops construction.
			string[] strarray = (string[])line.ToArray (typeof(string));
			itemDatas.Add(new SpecialItemBase (
				int.Parse (strarray [0]),
				strarray [1],
				float.Parse (strarray [2], System.Globalization.CultureInfo.InvariantCulture),
				strarray [3],
                (SpecialItemBase.SPECIAL_ITEM_TYPE)System.Enum.Parse(typeof(SpecialItemBase.SPECIAL_ITEM_TYPE), strarray[4], true),
                (SkillStatusFixingManager.CHARA_KIND)System.Enum.Parse(typeof(SkillStatusFixingManager.CHARA_KIND), strarray[5], true),
                strarray [6],
				(SpecialItemBase.SPECIAL_ITEM_PLACE)System.Enum.Parse (typeof(SpecialItemBase.SPECIAL_ITEM_PLACE), strarray [7], true),
				int.Parse (strarray [8])
			));
		}

		_obj = null;

        // The status object is built only after itemDatas is filled, because its update looks
        // items up through this database.
        specialItemStatus = new SpecialItemStatus(this);
        UpdateSpecialItemData();
    }
    /// <summary>
    /// 特殊アイテムの種類ごとの効率計算
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public float GetSpecialItemPower(int id) {
        SpecialItemBase data = GetItemData(id);
        Save_SpecialItemStatus save = SaveLoad.MySystemData.GetSpecialItemToId(id);
        float ret = 0;
        if (save != null) {
            ret = data.power;
            // Each level above 1 adds a fifth of the base power. For example, base 10 at level 3
            // gives 10 + 2 × 10 / 5 = 14. An item with no save record yields 0.
            return ret + (save.itemLevel - 1) * ret / 5;
        }
        return ret;
    }

    /// <summary>
    /// 特殊アイテムのデータ取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public SpecialItemBase GetItemData(int id) {
        // Returns null when no master row has this id.
        return itemDatas.Find(x => x.id == id);
    }

	/// <summary>
	/// 道具の置き場により分類
	/// </summary>
	/// <param name="selectItemPlace">Select item place.</param>
	public List<SpecialItemBase> GetItemDataToPlace(SpecialItemBase.SPECIAL_ITEM_PLACE selectItemPlace){
		return itemDatas.FindAll (x => x.Special_Item_Place == selectItemPlace);
	}

	/// <summary>
	/// アイテム配置所ごとの達成率割合を得る
	/// </summary>
	/// <returns>The item place percent.</returns>
	/// <param name="selectItemPlace">Select item place.</param>
	public float GetItemPlacePercent(SpecialItemBase.SPECIAL_ITEM_PLACE selectItemPlace){
		List<SpecialItemBase> itemData = GetItemDataToPlace (selectItemPlace);
		int pos = 0;
		for (int n = 0; n < itemData.Count; n++) {
			if (IsHaveItem (itemData [n].id)) {
				pos++;
			}
		}

        // The early 0 also avoids a 0/0 division when the place has no items. Otherwise, 3 owned
        // out of 12 gives 25.
        if (pos == 0)
        {
            return 0;
        }
        else
        {
            return ((float)pos / (float)itemData.Count) * 100;
        }
	}

	/// <summary>
	/// 現在のアイテムコレクションの達成率割合を得る
	/// </summary>
	/// <returns>The all item percent.</returns>
	public float GetAllItemPercent(){
		int pos = 0;
		for (int n = 0; n < itemDatas.Count; n++) {
			if (IsHaveItem (itemDatas [n].id)) {
				pos++;
			}
		}

        if (pos == 0)
        {
            return 0;
        }
        else
        {
            return ((float)pos / (float)itemDatas.Count) * 100;
        }
	}

	/// <summary>
	/// 対象のアイテムを持っているかどうか?
	/// </summary>
	/// <returns><c>true</c>, if have item was ised, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	private bool IsHaveItem(int id){
		Save_SpecialItemStatus save = SaveLoad.MySystemData.GetSpecialItemToId (id);
		// An item counts as owned only when a save record exists and its level is at least 1.
		if (save != null && save.itemLevel >= 1) {
			return true;
		}
		return false;
	}

    /// <summary>
    /// アイテムデータを更新する
    /// </summary>
    public void UpdateSpecialItemData() {
        specialItemStatus.UpdateSpecialItemData(itemDatas);
    }

    public float[] GetAddPower() {
        // The array itself is returned. UpdateSpecialItemData creates new arrays, so references
        // taken earlier keep the old values.
        return specialItemStatus.Powers;
    }
    public float GetAddPower(int charaKind) {
        // charaKind must be in the range 0 to CHARA_KIND_MAX - 1.
        return specialItemStatus.Powers[charaKind];
    }
    public float GetAllAddPower() {
        return specialItemStatus.AllPower;
    }

    public float[] GetAddHp() {
        return specialItemStatus.HPs;
    }
    public float GetAddHp(int charaKind) {
        return specialItemStatus.HPs[charaKind];
    }
    public float GetAllAddHP() {
        return specialItemStatus.AllHP;
    }

    public int[] GetAddDamage() {
        return specialItemStatus.AddDamages;
    }
    public int GetAddDamage(int charaKind) {
        return specialItemStatus.AddDamages[charaKind];
    }
    public int GetAllAddDamage() {
        return specialItemStatus.AllAddDamage;
    }



    public float GetPlayerHp() {

        float ret = 0;
        
        // Sums HP over the party slots, counting 10 for an empty slot. For example, members with
        // 100 and 80 plus one empty slot give 190.
        foreach(var chara in PlayerManager.GetInstance().getPlayers()) {
            if(chara==null) {
                ret += 10;
            }
            else {
                ret += SaveLoad.GetPlayerHP(chara.charakind);
            }
        }

        return ret;
    }

    /// <summary>
    /// 獲得金額が増える効果
    /// </summary>
    /// <returns></returns>
    public float GetMoneyUp() {
        return specialItemStatus.moneyUp;
    }

    /// <summary>
    /// 獲得できる経験値が増える効果
    /// </summary>
    /// <returns></returns>
    public float GetExpUp() {
        return specialItemStatus.expUp;
    }

    /// <summary>
    /// カードの色
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static Color GetItemRankColor(int rank) {
        // Returns white for every rank.
        Color ret = new Color(1, 1, 1);

        return ret;
    }

}
