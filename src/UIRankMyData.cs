/*
 * Fills one ranking row with a name, score, battle point and party icons. UI_RANK uses it both for
 * the player's own panel and for its pooled rank rows. The player's panel reads SaveLoad through
 * UpdateMyData, while ranked rows get their values through UpdateData and their colour through
 * ChangeMyRankColor.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRankMyData : MonoBehaviour {

    [SerializeField]
    UILabel MyNameLabel;
    [SerializeField]
    UILabel MyScoreLabel;
    [SerializeField]
    UILabel MyBattlePointLabel;
    [SerializeField]
    UIButton NameEditButton;
    [SerializeField]
    List<UISprite> CharaIconSpriteList;

    void Start(){
        // Copies without an assigned edit button skip this hookup.
        if (NameEditButton != null)
        {
            NameEditButton.onClick.Clear();
            NameEditButton.onClick.Add(new EventDelegate(delegate
            {
                NameDialog nameDialog = DialogManager.GetInstance().CreateNameDialog();
                // After a name change, the panel is refreshed and saved, and the ranking list is
                // redrawn through UI_RANK.main, so the player's row shows the new name too.
                nameDialog.OnYes = () =>
                {
                    UpdateMyData();
                    SaveLoad.SaveAll();
                    UI_RANK.main.RankerUpdate();
                };
            }));
        }
    }

    public void UpdateMyData()
    {
        UpdateData(
            SaveLoad.GetUserName(),
            SaveLoad.MaterialData.GetScore().ToString(),
            SaveLoad.CalculationBattlePoint().ToString(),
            SaveLoad.MySystemData.party_List
            );
    }


    public void UpdateData(string name, string score, string battlePoint, List<int> charaIdList)
    {
        MyNameLabel.text = name;
        MyScoreLabel.text = score;
        MyBattlePointLabel.text = battlePoint;

        // Sets one icon per sprite slot, so charaIdList needs at least CharaIconSpriteList.Count
        // ids. Each id is cast to a CHARA_KIND to look up its icon.
        for (int i = 0; i < CharaIconSpriteList.Count; i++)
        {
            UISprite sprite = CharaIconSpriteList[i];
            SkillFixingBase skillBase = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaIdList[i]);
            sprite.spriteName = skillBase.charaIcon;
        }
    }

    public void ChangeMyRankColor(bool isPlayer)
    {
        Color color = new Color(0, 0, 0);

        // The player's row turns red and its name text is replaced by the local user name, which
        // drops the rank prefix set by UpdateData; other rows are set to black.
        if (isPlayer)
        {
            color = new Color(1, 0, 0);
            MyNameLabel.text = SaveLoad.GetUserName();
        }

        MyNameLabel.color = color;
        MyScoreLabel.color = color;
        MyBattlePointLabel.color = color;
    }
}
