/*
 * Creates one selectable button and one UI character animation per character kind, and moves the
 * animations with iTween between their grid home points and the party slot points. UI_PARTY_SELECT
 * must call the public FirstSetting overload with itself and the member list before any click,
 * because the click handlers read both. Clicking a character raises OnCharaSelect. If that
 * character is not in the party and a slot is free, the handler writes it into the party list,
 * redraws the slot and walks the animation there. SettingClear snaps every animation home, and
 * ReturnCharacter walks one home.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartySelectButtonsManager : MonoBehaviour
{
    [SerializeField]
    UIButton buttonOriginal;

    List<UIButton> buttonList;

    /// <summary>
    /// Index of the last clicked character, reset to -1 by SettingClear.
    /// </summary>
    int nowSelect = -1;

    PartyMemberList partyMemberListManager;
    UI_PARTY_SELECT ui_PartySelect;

    /// <summary>
    /// Home position of each character animation, indexed by character kind; filled in FirstSetting
    /// and read by SettingClear and ReturnCharacter.
    /// </summary>
    List<Vector3> _firstPointList;

    //キャラ選択時
    public System.Action<int> OnCharaSelect;

    private bool isFirstSetting = false;

    /// <summary>
    /// 選択しているキャラアニメーション
    /// </summary>
    private UICharacterAnimationMaker _uiCharacterAnimationMaker;

    void FirstSetting()
    {
        if (isFirstSetting)
            return;

        // Needs a UICharacterAnimationMaker on the same GameObject; its list uses the same
        // character index as the buttons.
        _uiCharacterAnimationMaker = GetComponent<UICharacterAnimationMaker>();
        _uiCharacterAnimationMaker.CharacterFirstSetting();

        isFirstSetting = true;

        _firstPointList = new List<Vector3>();

        //キャラ数分
        for (int i = 0; i < (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX; i++)
        {
            var buttonObject = Instantiate(buttonOriginal);
            // Buttons form a grid four wide; index 5 gives x=1, y=1 and so local position (-70,
            // -90).
            int x = i % 4;
            int y = i / 4;

            //親子関係に乱れが好きだったので、親子関係の指定
            buttonObject.transform.parent = this.transform;

            //位置
            buttonObject.transform.localScale = new Vector3(1, 1, 1);
            buttonObject.transform.localPosition = new Vector3(-210 + (x * 140), 65 - (y * 155), 0);

            buttonObject.onClick.Clear();
            //名前
            buttonObject.name = string.Empty + i;
            //キャラボタン
            buttonObject.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1f, 0.8f);
                int selectIndex = int.Parse(buttonObject.name);

                // Raised before the party is checked, so the description updates even when the
                // character is already a member or the party is full.
                OnCharaSelect.Invoke(selectIndex);

                nowSelect = selectIndex;

                //もしメンバーに加入していないキャラだったら
                List<int> memberList = ui_PartySelect.GetNowPartyList();

                // A character already in the party is left alone here; removal happens through the
                // slot buttons in PartyMemberList.
                int friendIndex = memberList.FindIndex(u => u == selectIndex);

                //フレンズにいなかったらなら
                if (friendIndex == -1)
                {
                    //空いている空いている文字のフレンズに加入
                    int setIndex = memberList.FindIndex(u => u == (int)SkillStatusFixingManager.CHARA_KIND.NONE);

                    //加入
                    if (setIndex != -1)
                    {
                        ui_PartySelect.SetNowPartyList(setIndex, selectIndex);

                        partyMemberListManager.UpdateMemberDisp(setIndex, selectIndex);

                        //メンバーに入るキャラアニメを動かす
                        GoPartyPosition(nowSelect, setIndex);
                    }
                }
                nowSelect = selectIndex;
            }));

            // Animations use their own wider grid; index 5 goes to (-300, -400), and that spot
            // becomes its home point.
            _uiCharacterAnimationMaker.CharaAnimeList[i].transform.localPosition = new Vector3(-900 + (x * 600), 200 - (y * 600), 0);

            _firstPointList.Add(_uiCharacterAnimationMaker.CharaAnimeList[i].transform.localPosition);
        }

        // The template is only hidden, not destroyed.
        buttonOriginal.gameObject.SetActive(false);
    }


    public void FirstSetting(UI_PARTY_SELECT partyMain, PartyMemberList memberList)
    {
        ui_PartySelect = partyMain;
        partyMemberListManager = memberList;

        FirstSetting();
    }

    /// <summary>
    /// 選択している数をクリア
    /// </summary>
    public void SettingClear()
    {
        nowSelect = -1;

        //全員最初の場所に戻す
        for (int i = 0; i < (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX; i++)
        {
            _uiCharacterAnimationMaker.CharaAnimeList[i].transform.localPosition = _firstPointList[i];
            // Stops any running move so that no tween carries on from the reset position.
            iTween.Stop(_uiCharacterAnimationMaker.CharaAnimeList[i].gameObject);
        }
    }

    //メンバーから抜けるキャラアニメを動かす
    public void ReturnCharacter(int charaIndex)
    {
        GoTargetMove(_firstPointList[charaIndex], charaIndex);
    }

    void GoPartyPosition(int charaIndex, int partyIndex)
    {
        // Party slot targets are slot 0 at (-850, -1300), slot 1 at (0, -1300) and slot 2 at (850,
        // -1300).
        float x = -850 + (partyIndex * 850);

        float y = -1300;

        Vector3 point = new Vector3(x, y);

        GoTargetMove(point, charaIndex);
    }

    void GoTargetMove(Vector3 targetPoint, int charaIndex)
    {
        animeBase animation = _uiCharacterAnimationMaker.CharaAnimeList[charaIndex];

        // Move time scales with distance at 2000 units per second, so a 1000-unit walk takes 0.5
        // s; only x and y count.
        float distance = Vector2.Distance(targetPoint, animation.transform.localPosition);

        // Stops a move already in progress so a character turned back mid-walk has only one tween.
        iTween.Stop(animation.gameObject);

        // On arrival, iTween calls CompleteHandler on this object with the character index, which
        // switches back to the wait animation.
        iTween.MoveTo(animation.gameObject, iTween.Hash(
            "position", targetPoint,
            "time", distance / 2000.0f,
            "easeType", iTween.EaseType.linear,
            "islocal", true,
            "oncomplete", "CompleteHandler",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", charaIndex
        ));

        // Plays the dash animation for the length of the move.
        animation.ChangeAnimeation(animeBase.AnimeType.dash, false, false, false);
    }

    void CompleteHandler(int index)
    {
        _uiCharacterAnimationMaker.CharaAnimeList[index].ChangeAnimeation(animeBase.AnimeType.wait, false, false, false);
    }
}
