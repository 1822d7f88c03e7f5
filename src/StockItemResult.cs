/*
 * Holds an ordered list of item results, each bundling an item's kind, display texts, value, id,
 * new-drop flag, level-up text and character icon name. Entries are appended with AddResultData
 * and removed with Clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class StockItemResult {

    public class ItemResultBase
    {
        public TreasureBoxDataBase.ITEM_KIND kind;
        public string nameMsg;
        public string detailMsg;
        public int itemVal;
        public int itemId;
        public bool isNewDrop;
        public string levelUpMsg;
        public string charaIconName;

        public ItemResultBase(TreasureBoxDataBase.ITEM_KIND Kind, string name, string detail, int itemVal, int itemId, bool isNewDrop, string skillLevelMsg, string iconName)
        {
            this.kind = Kind;
            this.nameMsg = name;
            this.detailMsg = detail;
            this.itemVal = itemVal;
            this.itemId = itemId;
            this.isNewDrop = isNewDrop;
            this.levelUpMsg = skillLevelMsg;
            this.charaIconName = iconName;
        }
    }

    List<ItemResultBase> ResultList = new List<ItemResultBase>();

    public void AddResultData(ItemResultBase itemResultBase)
    {
        ResultList.Add(itemResultBase);
    }

    public void Clear()
    {
        ResultList.Clear();
    }

    /// <summary>
    /// Returns the same list instance that AddResultData and Clear change, so a caller sees later
    /// additions and can alter the stored results.
    /// </summary>
    public List<ItemResultBase> GetResultList()
    {
        return ResultList;
    }

}
