/*
 * Totals the effects of owned special items. UpdateSpecialItemData resets all values, walks the
 * saved item records, and looks up each item's master row and level-scaled power through the
 * database. It then adds that power by item type. Items bound to NONE add to every character and
 * to the matching All total; items bound to one kind add only to that index.
 */
using System.Collections.Generic;

/// <summary>
/// 特殊アイテムの各種ステータス効果
/// </summary>
public class SpecialItemStatus {
    /// <summary>
    /// Back-reference used for master data and power lookups.
    /// </summary>
    private SpecialItemDataBase database;

	public SpecialItemStatus(SpecialItemDataBase database) {
        this.database = database;
    }

    /// <summary>
    /// キャラの攻撃力増加
    /// </summary>
    public float[] Powers { get; private set; }
    /// <summary>
    /// ダメージ増加
    /// </summary>
    public int[] AddDamages { get; private set; }
    /// <summary>
    /// キャラの体力増加
    /// </summary>
    public float[] HPs { get; private set; }
    /// <summary>
    /// 獲得金額が増える効果
    /// </summary>
    public float moneyUp { get; private set; }
    /// <summary>
    /// 獲得できる経験値が増える効果
    /// </summary>
    public float expUp { get; private set; }

    /// <summary>
    /// キャラの攻撃力増加
    /// </summary>
    public float AllPower { get; private set; }
    /// <summary>
    /// キャラの体力増加
    /// </summary>
    public float AllHP { get; private set; }
    /// <summary>
    /// ダメージ増加
    /// </summary>
    public int AllAddDamage { get; private set; }


    /// <summary>
    /// アイテムデータを更新する
    /// </summary>
    public void UpdateSpecialItemData(List<SpecialItemBase> itemDatas) {
		int charakind_max = GameConst.CHARA_KIND_MAX;//チャラ全員の数
		// New arrays and zeroed totals on every call, so repeated updates never count an item
		// twice.
		Powers = new float[charakind_max];
        AddDamages = new int[charakind_max];
        HPs = new float[charakind_max];
		moneyUp = 0;
		expUp = 0;
		AllPower = 0;
		AllHP = 0;
        AllAddDamage = 0;

        //強化度数だけループ
        for (int i = 0; i< SaveLoad.MySystemData.GetSpecialItemDataMax(); i++) {
            Save_SpecialItemStatus save = SaveLoad.MySystemData.GetSpecialItemToIndex(i);
            //持っていたら
            if (save != null && save.itemLevel >=1) {
                //データを取得して
                SpecialItemBase data = database.GetItemData(save.id);
                if(data == null) {
                    continue;
                }

                //効果量を取得して
                float power = database.GetSpecialItemPower(data.id);

                // CRITICAL_UP and any type not listed add nothing.
                switch (data.specialItemType) {
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.ATTACK_UP:
                        //ボナスがなしだったら全員分
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for (int n = 0; n < Powers.Length; n++) {
                                Powers[n] += power;
                            }
                            AllPower += power;
                        }
                        else {
                            Powers[(int)data.charaKind] += power;
                        }
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.TIME_UP:
                        //ボナスがなしだったら全員分
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for (int n = 0; n < HPs.Length; n++) {
                                HPs[n] += power;
                            }
                            AllHP += power;
                        }
                        else {
                            HPs[(int)data.charaKind] += power;
                        }
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.MONEY_UP:
                        // Money and experience bonuses are global; the item's charaKind is not
                        // used.
                        moneyUp += power;
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.EXP_UP:
                        expUp += power;
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.DAMAGE_ADD:
                        //ボナスがなしだったら全員分
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for (int n = 0; n < AddDamages.Length; n++) {
                                // Power is truncated per item, so 7.8 adds 7, and two items of 0.6
                                // each add nothing.
                                AddDamages[n] += (int)power;
                            }
                            AllAddDamage += (int)power;
                        }
                        else {
                            AddDamages[(int)data.charaKind] += (int)power;
                        }
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.CRITICAL_UP:
                        break;
                }

            }
        }
    }
}
