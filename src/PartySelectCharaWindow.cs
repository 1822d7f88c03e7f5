/*
 * A character selection window built on PlayerSelectUIBase that toggles a pressed character in or
 * out of the party list held by UI_PARTY_SELECT. Pressing a character who is not in the party puts
 * them in the first empty slot, if there is one. Pressing a member clears the member's party
 * number label and badge sprite and empties the slot. Both paths redraw the slot through
 * PartyMemberList, then raise OnCharaSelect and run the base press handling.
 */
using System.Collections.Generic;
using UnityEngine;
public class PartySelectCharaWindow : PlayerSelectUIBase
{
    private UI_PARTY_SELECT ui_PartySelect;

    //選択時
    public System.Action<int> OnCharaSelect;

    /// <summary>
    /// メンバーリスト
    /// </summary>
    PartyMemberList partyMemberListManager;

    /// <summary>
    /// 初期設定
    /// </summary>
    public PartySelectCharaWindow(GameObject window, UI_PARTY_SELECT partySelect, PartyMemberList memberList) : base(window)
    {
        ui_PartySelect = partySelect;
        partyMemberListManager = memberList;
    }

    public void InitPartyNumber()
    {
        // Empties the party number text, held in labels[1], on every character button.
        foreach (var i in charaButtonIconList)
        {
            i.labels[1].text = string.Empty;
        }
    }
    /// <summary>
    /// 押した時処理
    /// </summary>
    /// <param name="charaIndex"></param>
    protected override void CharaButtonPush(int charaIndex)
    {
        List<int> memberList = ui_PartySelect.GetNowPartyList();
        // friendIndex is the slot holding this character, or -1 when the character is not in the
        // party.
        int friendIndex = memberList.FindIndex(x => x == charaIndex);

        //フレンズにいなかったらなら
        if (friendIndex == -1)
        {
            //空いている文字のフレンズに加入
            int setIndex = memberList.FindIndex(x => x == (int)SkillStatusFixingManager.CHARA_KIND.NONE);

            //加入
            if (setIndex != -1)
            {
                ui_PartySelect.SetNowPartyList(setIndex, charaIndex);

                partyMemberListManager.UpdateMemberDisp(setIndex, charaIndex);
            }
        }
        //フレンズにいたら
        else
        {
            //抜ける
            ErasePartyNumber(charaIndex);

            ui_PartySelect.SetNowPartyList(friendIndex, (int)SkillStatusFixingManager.CHARA_KIND.NONE);

            partyMemberListManager.UpdateMemberDisp(friendIndex, (int)SkillStatusFixingManager.CHARA_KIND.NONE);
        }

        // Raised on every press, whether the press added a member, removed one or changed nothing.
        OnCharaSelect(charaIndex);

        base.CharaButtonPush(charaIndex);
    }

    /// <summary>
    /// パーティ番号削除
    /// </summary>
    /// <param name="charaIndex"></param>
    private void ErasePartyNumber(int charaIndex)
    {
        charaButtonIconList[charaIndex].labels[1].text = string.Empty;
        charaButtonIconList[charaIndex].sprites[2].gameObject.SetActive(false);
    }
}
