/*
 * The party selection screen, which owns the working party list: one character kind per slot, with
 * NONE for an empty slot. PartyMemberList, PartySelectButtonsManager and PartySelectCharaWindow
 * read and change that list through GetNowPartyList and SetNowPartyList. OnStart wires the helpers
 * and buttons and publishes the screen in the static main. OpenMove resets the list to all NONE
 * and the helpers to their start state. OK proceeds only when no slot is NONE; SaveAndClose then
 * writes every slot to the save data and reloads the players and the map start point.
 * StoryPartySelect hides the back and close buttons and sends OK through a name dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PARTY_SELECT : UIBase
{
    //--------------------変数
    public static UI_PARTY_SELECT main;

    [SerializeField]
    UILabel titleLabel;

    [SerializeField]
    UIButton CloseButton;

    [SerializeField]
    UIButton turnButton;

    [SerializeField]
    UIButton okButton;

    /// <summary>
    /// 今のメンバーたち
    /// </summary>
    [SerializeField]
    PartyMemberList partyMemberListManager;

    /// <summary>
    /// ボタンたちの管理
    /// </summary>
    [SerializeField]
    PartySelectButtonsManager partySelectButtonsManager;

    /// <summary>
    /// Index whose description is on show; OpenMove sets it to -1 so the next selection always
    /// refreshes the text.
    /// </summary>
    int nowSelect = -1;

    GameObject charaWindow;

    /// <summary>
    /// 今のパーティリスト
    /// </summary>
    List<int> nowPartyList;

    /// <summary>
    /// 解説ウィンドウ
    /// </summary>
    CommentaryWindow commentaryWindow;

    //タイトル
    const string TITLE_NAME = "编队";

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        // Must run before any click, because the button handlers use this screen and the member
        // list passed here.
        partySelectButtonsManager.FirstSetting(this, partyMemberListManager);

        //解説ウィンドウ
        commentaryWindow = manager.CreateCommentaryWindow(gameObject);

        commentaryWindow.SettingCharaAnime("Home_Azito");

        commentaryWindow.EraseTalkButton();

        //キャラが選ばれたとき
        partySelectButtonsManager.OnCharaSelect += index =>
        {
            //選んでいる場所が違ったら
            if (nowSelect != index)
            {
                // index looks up the saved player id list, and that id selects the skill data
                // shown.
                List<int> charaIdList = SaveLoad.get_player_Id_List();

                //スキルマスタからデータを取得
                SkillFixingBase skillMst = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaIdList[index]);

                commentaryWindow.SettingCommentary(skillMst.player_name + "的简介", skillMst.detail);

                nowSelect = index;
            }

        };

        //自分を保存
        main = this;

        type = UIEnum.UI_TYPE.UI_PARTY_SELECT;

        turnButton.onClick.Clear();

        //戻るボタン
        turnButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1f, 0.8f);
            //宿に戻る

            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);

            // The back button always reopens UI_YADO before closing, unlike CloseButton in story
            // mode.
            Close();
        }));

        okButton.onClick.Clear();

        //ボタン
        okButton.onClick.Add(new EventDelegate(() =>
        {
            //メンバーが埋まっていなければ
            if (nowPartyList.Exists(u => u == (int)SkillStatusFixingManager.CHARA_KIND.NONE))
            {
                // While any slot is empty, OK only plays the buzzer.
                SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1f, 0.8f);
                return;
            }

            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1f, 0.8f);

            //ストーリー中扱いだったら
            if (_storyPartySelectFlag)
            {
                //名前ダイアログ表示
                DialogManager.GetInstance().CreateNameDialog().OnYes = () =>
                    {
                        SaveAndClose();
                    };
            }
            else
            {
                SaveAndClose();
            }
        }));

        CloseButton.onClick.Clear();

        //ボタン
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            // In story mode, closing skips reopening UI_YADO.
            if (!_storyPartySelectFlag)
            {
                //宿に戻る
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
            }

            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1f, 0.8f);
            
            Close();
        }));
    }

    void SaveAndClose()
    {
        //保存
        for (int i = 0; i < nowPartyList.Count; i++)
        {
            // Slot i of the working list goes to party save slot i.
            SaveLoad.set_party_List(i, nowPartyList[i]);
        }

        SaveLoad.SaveAll();

        PlayerManager.GetInstance().playerStatusLoad();

        //ストーリー中でなければ
        if (!_storyPartySelectFlag)
        {
            // Outside story mode the map starts at AZITO and the inn screen reopens; in story mode
            // it starts at TOWN.
            PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.AZITO;
            //宿に戻る

            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
        }
        else
        {
            PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.TOWN;
        }

        PlayerManagerMap.GetInstance().SettingFirstMap();

        GameManager.getInstance().UpdateRankingData();

        UI_HOME.main.SettingBattlePoint();

        Close();
    }

    public override void OpenMove()
    {
        base.OpenMove();

        nowSelect = -1;

        // Stays hidden until SetNowPartyList sees every slot filled.
        okButton.gameObject.SetActive(false);

        // Sends every character animation back to its home point.
        partySelectButtonsManager.SettingClear();

        commentaryWindow.SettingCommentary(TITLE_NAME, "选择3名角色\n选中角色后可查看该角色的说明");

        //パーティ初期化
        nowPartyList = new List<int>();

        for (int i = 0; i < GameConst.PARTY_PLAYER_MAX; i++)
        {
            // Every slot starts as NONE, one entry per GameConst.PARTY_PLAYER_MAX slot.
            nowPartyList.Add((int)SkillStatusFixingManager.CHARA_KIND.NONE);
        }

        // Redraws every slot as empty.
        UpdateDispNowMember();
    }

    public override void Close()
    {
        turnButton.gameObject.SetActive(true);
        CloseButton.gameObject.SetActive(true);

        //ストーリー編成フラグクリア
        _storyPartySelectFlag = false;
        // The story flag is cleared before base.Close, so the next open is a normal one unless
        // StoryPartySelect runs again.
        base.Close();
    }

    public void SetTitleLabel(string text)
    {
        titleLabel.text = text;
    }

    //今のメンバーの更新
    void UpdateDispNowMember()
    {
        //今のメンバーリスト更新
        for (int i = 0; i < nowPartyList.Count; i++)
        {
            partyMemberListManager.UpdateMemberDisp(i, nowPartyList[i]);
        }
    }

    public List<int> GetNowPartyList()
    {
        // Returns the list itself, so callers change slots through SetNowPartyList, which keeps
        // the OK button in step.
        return nowPartyList;
    }

    public void SetNowPartyList(int index, int id)
    {
        // index must be a valid slot, from 0 to PARTY_PLAYER_MAX - 1.
        nowPartyList[index] = id;

        //陣形が埋まっていなかったら
        if (nowPartyList.Exists(u => u == (int)SkillStatusFixingManager.CHARA_KIND.NONE))
        {
            okButton.gameObject.SetActive(false);
        }
        else
        {
            // OK shows only when no slot holds NONE.
            okButton.gameObject.SetActive(true);
        }
    }

    private bool _storyPartySelectFlag = false;
    //ストーリー中編成扱いにする
    public void StoryPartySelect()
    {
        turnButton.gameObject.SetActive(false);
        CloseButton.gameObject.SetActive(false);

        // Stays set until Close clears it.
        _storyPartySelectFlag = true;
    }

    /// <summary>
    /// キャラ描画等の管理しているクラスを取得
    /// </summary>
    public PartySelectButtonsManager GetPartySelectButtonsManager()
    {
        return partySelectButtonsManager;
    }
}
