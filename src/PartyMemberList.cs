/*
 * Builds and refreshes the row of party slot icons on the party screen. FirstSetting runs lazily
 * on the first UpdateMemberDisp call. It clones OriginalPartyIcon once per slot, wires each
 * clone's button and then destroys the template, so it must do its work only once. Clicking a
 * filled slot removes that character: it asks PartySelectButtonsManager to walk the character
 * back, sets the slot to NONE in the party list owned by UI_PARTY_SELECT, and redraws the slot as
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyMemberList : MonoBehaviour
{
    [SerializeField]
    ViewLabels OriginalPartyIcon;

    UI_PARTY_SELECT ui_PartySelect;
    PartySelectButtonsManager partySelectButtonsManager;
    List<ViewLabels> memberIconList;

    const int Label_Index = 0;
    const int Label_Name = 1;
    const int Label_Level = 2;
    const int Sprite_CharaIcon = 0;
    const int Button_Member = 0;
    const int Object_Button = 0;
    const int Object_None = 1;

    /// <summary>
    /// Becomes true once the slot icons exist; FirstSetting checks it so the template is cloned
    /// only once and never used after it is destroyed.
    /// </summary>
    bool isFirstOpen = false;

    /// <summary>
    /// 初期設定
    /// </summary>
    void FirstSetting()
    {
        if (isFirstOpen)
        {
            return;
        }

        isFirstOpen = true;

        // Reads the static main, which UI_PARTY_SELECT.OnStart assigns; if it is still null here,
        // the next line throws.
        ui_PartySelect = UI_PARTY_SELECT.main;
        partySelectButtonsManager = ui_PartySelect.GetPartySelectButtonsManager();

        memberIconList = new List<ViewLabels>();

        //パーティ人数分
        for (int i = 0; i < GameConst.PARTY_PLAYER_MAX; i++)
        {
            //生成
            ViewLabels memberObj = Instantiate(OriginalPartyIcon);
            //表示名設定
            memberObj.labels[Label_Index].text = (i + 1).ToString();

            //親
            memberObj.transform.parent = this.transform;

            //位置
            Vector3 position = memberObj.transform.localPosition;

            // Slots sit 200 units apart: slot 0 at x -200, slot 1 at 0, slot 2 at 200.
            position.x = (-200) + (200 * i);

            position.y = 0;
            memberObj.transform.localPosition = position;
            memberObj.transform.localScale = new Vector3(1, 1, 1);

            //名前
            memberObj.buttons[Button_Member].name = string.Empty + i;

            // Clears any listeners copied from the template, so each button runs only the handler
            // added below.
            memberObj.buttons[Button_Member].onClick.Clear();

            //キャラボタン
            memberObj.buttons[Button_Member].onClick.Add(new EventDelegate(() =>
            {
                // The slot index comes back from the button name set above, so slot 2's button,
                // named "2", parses to 2.
                int index = int.Parse(memberObj.buttons[Button_Member].name);
                // id is the character kind in this slot, or NONE for an empty slot; clicking an
                // empty slot does nothing.
                int id = ui_PartySelect.GetNowPartyList()[index];

                //NONE以外の時
                if (id != (int)SkillStatusFixingManager.CHARA_KIND.NONE)
                {
                    //音
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1f, 0.8f);

                    //メンバーから抜けるキャラアニメを動かす
                    partySelectButtonsManager.ReturnCharacter(id);

                    ui_PartySelect.SetNowPartyList(index, (int)SkillStatusFixingManager.CHARA_KIND.NONE);

                    UpdateMemberDisp(index, (int)SkillStatusFixingManager.CHARA_KIND.NONE);
                }

            }));

            memberIconList.Add(memberObj);
        }

        // The template is gone after this, which is why the isFirstOpen guard must stop a second
        // pass.
        Destroy(OriginalPartyIcon.gameObject);
    }
    /// <summary>
    /// 表示更新
    /// </summary>
    /// <param name="index"></param>
    public void UpdateMemberDisp(int index, int kind)
    {
        // Builds the icons on first use, so callers need no separate setup call.
        FirstSetting();

        // The index must be a valid slot (0 up to GameConst.PARTY_PLAYER_MAX minus one), or this throws.
        ViewLabels viewLabels = memberIconList[index];

        //性格NONEの時
        if (kind == (int)SkillStatusFixingManager.CHARA_KIND.NONE)
        {
            // An empty slot hides the character button and shows the placeholder object instead.
            viewLabels.objs[Object_Button].gameObject.SetActive(false);
            viewLabels.objs[Object_None].gameObject.SetActive(true);
        }
        else
        {
            viewLabels.objs[Object_Button].gameObject.SetActive(true);
            viewLabels.objs[Object_None].gameObject.SetActive(false);

            //スキルマスタからデータを取得
            SkillFixingBase skillMst = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)kind);

            string name = skillMst.player_name;
            viewLabels.labels[Label_Name].text = name;
            // Shows the saved level for this kind, for example "Lv12" for level 12.
            viewLabels.labels[Label_Level].text = "Lv" + GameManager.getInstance().charaStatusSaveData.Get_player_Levels(kind);
            viewLabels.sprites[Sprite_CharaIcon].spriteName = skillMst.charaIcon;
        }
    }
}
