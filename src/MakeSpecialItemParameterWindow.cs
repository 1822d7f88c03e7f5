/*
 * Builds the text that reports item-driven stat bonuses and skill events, either from the current
 * item totals or as the change since a saved snapshot. MemoryBeforeItemData fills the static
 * snapshot, and AddSkillData appends skill events to it. IsDifferenceSpecialItem and
 * MakeDifferenceItemPowerUpMsg read that snapshot without a null check, so a snapshot must be
 * taken before either is called. Both the absolute and the difference path end in MakePowerUpText,
 * which joins the all-member lines, the per-character lines and the skill lines.
 * MakeSpecialItemParameter puts that text in an OK dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeSpecialItemParameterWindow {
    //道具パラメータ作成クラス
   
    public enum Parameter {
        Power,
        Life,
        AddDamage,
    }
    /// <summary>
    /// Snapshot of item bonuses: the arrays have CHARA_KIND_MAX entries and are indexed by
    /// character kind, and the All fields hold the bonuses shared by every member.
    /// </summary>
    public class MemoryDatas{
        public float[] MemoryPower = new float[GameConst.CHARA_KIND_MAX];
        public float[] MemoryHP = new float[GameConst.CHARA_KIND_MAX];
        public int[] MemoryAddDamage = new int[GameConst.CHARA_KIND_MAX];
        public float MemoryAllPower;
        public float MemoryAllHP;
        public int MemoryAllAddDamage;
        /// <summary>
        /// Stays null until MemoryBeforeItemData assigns a fresh empty list; it then collects the
        /// skill events recorded after the snapshot.
        /// </summary>
        public List<SkillDatas> skillDatas;
        public class SkillDatas{
            public SkillStatusFixingManager.CHARA_KIND SkillUpCharaKind;
            public int SkillIndex;
            public bool IsSkillAwakening;
            public bool IsLearning;
            public SkillDatas(SkillStatusFixingManager.CHARA_KIND kind,int index,bool awakening,bool learning){
                SkillUpCharaKind = kind;
                SkillIndex = index;
                IsSkillAwakening = awakening;
                IsLearning = learning;
            }
        }
    }
    /// <summary>
    /// Static snapshot shared by every method here; it is null until MemoryBeforeItemData first
    /// runs, and AddSkillData and MakeSkillMsg return early in that case.
    /// </summary>
    static MemoryDatas _memoryData;
    //道具効果パラメータを作成して表示する
    public static DialogBase MakeSpecialItemParameter()
    {
        SpecialItemDataBase ItemData = GameManager.getInstance().specialItemDataBase;

        // Passes the absolute current values with offMsg true, so an empty result falls back to
        // the "no effect, collect items" message instead of the "no growth from this reward" one.
        return MakeSpecialItemParameter(
            "道具效果一览",
            ItemData.GetAllAddPower(),
            ItemData.GetAllAddHP(),
            ItemData.GetAllAddDamage(),
            true,
            ItemData.GetAddPower(),
            ItemData.GetAddHp());
    }

    //道具効果パラメータを作成して表示する
    public static DialogBase MakeSpecialItemParameter(string title,float allPower, float allLife,int allAddDamage,bool offMsg = false,float[] AddPowers = null,float[] AddHPs = null)
	{
        // With the default null arrays no per-character lines are produced, only the all-member
        // lines and skill lines.
        string text = MakePowerUpText(allPower,allLife,allAddDamage,offMsg,AddPowers,AddHPs);

        DialogBase dialog = DialogManager.GetInstance().createDialog(null, title, text, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.M);
        dialog.OnScroll();
        return dialog;
    }

    /// <summary>
    /// Section order is all-member power, per-character power, all-member HP, per-character HP,
    /// all-member extra damage, then skills. Per-character values are shown minus the all-member
    /// value. Example: allPower 5 and AddPowers[2] 8 give a character line of 3.00%. Per-character
    /// extra damage is never passed in.
    /// </summary>
    public static string MakePowerUpText(float allPower, float allLife, int allAddDamage, bool offMsg = false, float[] AddPowers = null, float[] AddHPs = null)
    {
        string text = string.Empty;

        // Only positive values make a line, so a zero or a decrease in the difference path is left
        // out.
        if (allPower > 0)
        {
            text += "全员攻击提升 " + allPower.ToString("F2") + "%\n";
        }
        text += CreateAllMemberParameterMsg(Parameter.Power, AddPowers, allPower);

        if (allLife > 0)
        {
            text += "全员HP提升 " + allLife.ToString("F2") + "\n";
        }
        text += CreateAllMemberParameterMsg(Parameter.Life, AddHPs, allLife);

        if (allAddDamage > 0)
        {
            // Extra damage is shown as a range from 0 up to the value.
            text += "全员的追加伤害提升\u00A00〜" + allAddDamage + "\n";
        }
        //スキルメッセージを作成
        text += MakeSkillMsg();
        // Text is empty only when no bonus was positive and no skill line was added; offMsg then
        // picks the fallback message.
        if (text.Length == 0)
        {
            if (offMsg)
            {
                text += "什么效果都没有发动！快去收集道具吧！";
            }
            else
            {
                text += "通过这次的报酬并没有获得成长";
            }
        }
        return text;
    }

    //現在の道具情報を保存
    public static void MemoryBeforeItemData()
    {
        SpecialItemDataBase _ItemData = GameManager.getInstance().specialItemDataBase;
        // Replacing the snapshot also discards any skill events recorded before.
        _memoryData = new MemoryDatas();
        _memoryData.MemoryAllPower = _ItemData.GetAllAddPower();
        _memoryData.MemoryAllHP = _ItemData.GetAllAddHP();
        _memoryData.MemoryAllAddDamage = _ItemData.GetAllAddDamage();
        for (int i = 0; i < GameConst.CHARA_KIND_MAX; i++)
        {
            _memoryData.MemoryPower[i] = _ItemData.GetAddPower(i);
            _memoryData.MemoryHP[i] = _ItemData.GetAddHp(i);
            _memoryData.MemoryAddDamage[i] = _ItemData.GetAddDamage(i);
        }
        _memoryData.skillDatas = new List<MemoryDatas.SkillDatas>();
    }

    //前回の道具パワーと変わったか
    public static bool IsDifferenceSpecialItem()
    {
        SpecialItemDataBase _ItemData = GameManager.getInstance().specialItemDataBase;
        // Exact float comparisons; a change in any total or in any per-kind power or HP value
        // counts. Per-kind extra damage is not compared.
        if(_ItemData.GetAllAddPower() != _memoryData.MemoryAllPower)return true;
        if(_ItemData.GetAllAddHP() != _memoryData.MemoryAllHP)return true;
        if(_ItemData.GetAllAddDamage() != _memoryData.MemoryAllAddDamage)return true;
        // Iterates over the length of GetAddPower(), which must not exceed CHARA_KIND_MAX, the
        // length of the snapshot arrays.
        for(int i = 0;i < _ItemData.GetAddPower().Length;i++){
            if(_ItemData.GetAddPower()[i] != _memoryData.MemoryPower[i])return true;
        }
        for(int i = 0;i < _ItemData.GetAddHp().Length;i++){
            if(_ItemData.GetAddHp()[i] != _memoryData.MemoryHP[i])return true;
        }

        // Any recorded skill event counts as a difference, even when all stats are unchanged.
        if (_memoryData.skillDatas.Count >= 1) return true;
        return false;
    }
    //スキルデータを追加
    public static void AddSkillData(SkillStatusFixingManager.CHARA_KIND charaKind,int skillIndex,bool isAwakening ,bool isLearning){
        // Without a snapshot the event is dropped silently.
        if (_memoryData == null) return;
        MemoryDatas.SkillDatas skillData = new MemoryDatas.SkillDatas(charaKind,skillIndex,isAwakening,isLearning);
        _memoryData.skillDatas.Add(skillData);
    }

    //保存していた道具パワーと現在を比較して変化表示のメッセージを作成する
    public static string MakeDifferenceItemPowerUpMsg()
    {
        SpecialItemDataBase _ItemData = GameManager.getInstance().specialItemDataBase;

        // Per-kind deltas go in as the value arrays, and the total delta goes in as the base.
        // Example: total 5→6 and kind 0 8→10 give an all-member line of 1.00% and a kind 0 line of
        // 2−1 = 1.00%.
        float[] power = new float[GameConst.CHARA_KIND_MAX];
        for (int i = 0;i < power.Length;i++)
        {
            power[i] = _ItemData.GetAddPower(i) - _memoryData.MemoryPower[i];
        }
        float[] hp = new float[GameConst.CHARA_KIND_MAX];
        for (int i = 0;i < hp.Length;i++)
        {
            hp[i] = _ItemData.GetAddHp(i) - _memoryData.MemoryHP[i]; 
        }
        // offMsg false makes an empty difference read as "no growth from this reward".
        return MakePowerUpText(_ItemData.GetAllAddPower() - _memoryData.MemoryAllPower,
                               _ItemData.GetAllAddHP() - _memoryData.MemoryAllHP,
                               _ItemData.GetAllAddDamage() - _memoryData.MemoryAllAddDamage,
                               false,
                               power,
                               hp);
    }

    //キャラクター名メッセージ生成
    private static string MakeCharacterNameMsg(int kind)
    {
        string text = string.Empty;
        // Kinds 0 to 6 map to fixed names; any other kind yields an empty string, so its lines
        // start with no name.
        switch (kind)
        {
            case 0:
                text = "勇者";
                break;
            case 1:
                text = "魔法师";
                break;
            case 2:
                text = "战士";
                break;
            case 3:
                text = "武斗家";
                break;
            case 4:
                text = "武士";
                break;
            case 5:
                text = "公主";
                break;
            case 6:
                text = "P酱";
                break;
        }
        return text;
    }

    //全メンバーのパラメータメッセージを生成
    private static string CreateAllMemberParameterMsg(Parameter param, float[] valList, float baseParam)
    {
        string text = string.Empty;
        if (valList == null) return text;
        // valList must have at least CHARA_KIND_MAX entries.
        for (int i = 0; i < GameConst.CHARA_KIND_MAX; i++)
        {
            string name = MakeCharacterNameMsg(i);
            float val = valList[i] - baseParam;
            string paramName = string.Empty;
            string subStr = string.Empty;
            switch (param)
            {
                case Parameter.Power:
                    paramName = "攻击力";
                    // Only Power gets the percent suffix.
                    subStr = "%";
                    break;
                case Parameter.Life:
                    paramName = "HP";
                    break;
                case Parameter.AddDamage:
                    paramName = "追加伤害";
                    break;
            }
            // The 0.01 threshold hides tiny float leftovers; a difference of 0.004 produces no
            // line.
            if (val > 0.01f)
            {
                text += name + "的" + paramName + "提升 " + val.ToString("F2") + subStr + "\n";
            }
        }
        return text;
    }

    //スキルメッセージを作成
    private static string MakeSkillMsg(){
        string text = string.Empty;
        // Without a snapshot there are no skill events to report.
        if (_memoryData == null) return string.Empty;
            
        foreach (MemoryDatas.SkillDatas skillData in _memoryData.skillDatas){
            Debug.Log(" skillData.SkillUpCharaKind " + skillData.SkillUpCharaKind + " skillData.SkillIndex" + skillData.SkillIndex);
            // Looks up the skill definition by character kind and index to get its display name.
            SkillFixingBase.SkillData data = SkillStatusFixingManager.getInstance().getSkillData(skillData.SkillUpCharaKind).GetSkillData(skillData.SkillIndex);
            string useCharaText = MakeCharacterNameMsg((int)skillData.SkillUpCharaKind);
            string skillName = data.Name;
            // Awakening takes precedence over learning, and an entry with neither flag adds no
            // text. The awakening level is read from the save when the message is built, so it
            // shows the current level.
            if (skillData.IsSkillAwakening){
                int awakeningLv = SaveLoad.GetSkillAwakening((int)skillData.SkillUpCharaKind,skillData.SkillIndex);
                text += useCharaText + "的" + skillName + "的觉醒Lv达到" + awakeningLv + "了!\n";
            }
            else if (skillData.IsLearning){
                text += useCharaText + "学会" + skillName + "了！\n";
            }
        }
        return text;
    }

}
