/*
 * Runs a menu screen with a commentary window and guide character, help buttons that open
 * explanation dialogs, navigation buttons that open another screen and close this one, and the
 * party members posed at random. OnStart wires everything and starts the introduction text. Random
 * tips then load when the player taps finished text, or ten seconds after a text finishes on its
 * own. OpenMove re-enables every button, repositions the party and refreshes the notice icons.
 * This undoes the two story modes, which hide the close button and leave only one navigation
 * button enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_YADO : UIBase
{
    /// <summary>
    /// Assigned in OnStart, so it refers to whichever instance ran OnStart last.
    /// </summary>
    public static UI_YADO main;

    [SerializeField]
    private UIButton CloseButton;

    private CommentaryWindow commentaryWindow;

    [SerializeField]
    private UIButton PowerUpButton;        //能力アップ

    [SerializeField]
    private UIButton SkillGetButton;       //スキル習得

    [SerializeField]
    private UIButton PartyButton;          //編成

    [SerializeField]
    private UIButton ItemButton;           //アイテム

    [SerializeField]
    private List<UIButton> HelpButtons;     // ヘルプボタン


    //配置アニメーションをつける
    [SerializeField]
    private UICharacterAnimationMaker _uiCharacterAnimationMaker;

    [SerializeField]
    private GameObject _powerupOkIcon;

    [SerializeField]
    private GameObject _skillGetOkIcon;

    [SerializeField]
    private GameObject _itemNewIcon;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        _uiCharacterAnimationMaker.CharacterFirstSetting();

        // The window must exist before the introduction text and the event handlers below are
        // attached to it.
        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);

        commentaryWindow.SettingCommentary("编成・强化", "这里是勇者们的前线据点！\n因为国王的吝啬，设备都很简陋，但还是可以进行\n队伍编成・角色的技能强化\n「道具」的确认等！");
        commentaryWindow.SettingCharaAnime("Home_Azito");
        //各盛りランダム文章を読ませる
        string[] randomText =
        {
            "强化技能后实力会逐步增强。金钱(G)只能用在强化上，所以不用节约。反正有免费的伙食",
            "技能的Lv上限与角色的Lv\n成正比增加",
            "首先，学活全部技能吧。完成[0909ff]培养任务[-]或使用[0909ff]技能书[-]即可",
            "获得相同的技能就可以实现技能觉醒。觉醒后的技能随Lv的增加，攻击力也会成比例增加。发动的技能也变为觉醒技能",
            "[0909ff]" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "[-]多多收集会有利于战斗\n[0909ff]" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "只要持有就可产生效果",
            "相同" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "多多收集\n" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "Lv会提升。会上升大约２成左右。获得新「道具」收益较大",
            "角色通过战斗获取EXP后可提升Lv。EXP随造成的伤害而增加",
            "拥有技能书的话，可通过[0909ff]「技能习得」[-]来学习技能。如果是已经学会的技能则可增加觉醒率",
            "这个国家没有什么大的产业，也没啥观光名胜，但因为怪物的出现变得热闹起来了！我也经常去打打怪物赚点零花钱",
            "前线据点已经设立半年了，现在能打倒[0909ff]大王史莱姆[-]的勇者还没有几个。不过只要怪物骚动不结束，我就有生意做，所以我是无所谓了"
        };

        // randomTitle runs parallel to randomText: one index picks both a tip and its title. The
        // index is drawn from randomText's length, so both arrays must keep the same length and
        // order.
        string[] randomTitle =
        {
            "关于技能强化",
            "关于技能的Lv上限",
            "技能习得的推荐",
            "关于技能觉醒",
            "利用道具强化战斗力",
            "道具的Lv提升",
            "关于Lv提升",
            "关于技能书",
            "托怪物的福",
            "最强的怪物大王史莱姆"
        };

        for (int i = 0; i < HelpButtons.Count; i++)
        {
            UIButton helpButton = HelpButtons[i];
            // Each button's name is overwritten with its list position and parsed back in the
            // handler to choose the text. Positions past 3 match no case and open a dialog with an
            // empty title and text.
            helpButton.name = "" + i;

            helpButton.onClick.Clear();
            helpButton.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
                //説明文
                string helpText = string.Empty;
                string helpTitle = string.Empty;

                switch (int.Parse(helpButton.name))
                {
                    case 0:
                        helpTitle = "技能强化";
                        helpText = "可以使用金钱强化技能。\n技能得到强化后战斗力会提升！\n还可以确认技能的威力";
                        break;
                    case 1:
                        helpTitle = "技能习得";
                        helpText = "可以使用技能书\n让角色学习技能。\n没有技能可以说是举步维艰\n所以拿到技能书后就立刻用掉吧。\n如果是已经学会的技能就可以觉醒";
                        break;
                    case 2:
                        helpTitle = "队伍变更";
                        helpText = "可以变更队伍成员。\n祝你找到满意的组合";
                        break;
                    case 3:
                        helpTitle = "道具阅览";
                        helpText = "可以查看获得的「道具」。\n多多收集道具，攻击力和HP都会提升。\n道具可通过扭蛋或通关任务获得";
                        break;
                }

                // The characters are hidden while the dialog is up and shown again from the
                // dialog's close event.
                DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject, helpTitle, helpText, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                _uiCharacterAnimationMaker.gameObject.SetActive(false);
                dialog.OnClose += () =>
                {
                    _uiCharacterAnimationMaker.gameObject.SetActive(true);
                };
            }));
        }

        //1ページ目
        commentaryWindow.OnTouchEvent += () =>
        {
            //ランダムでテキスト再生
            int ran = Random.Range(0, randomText.Length);
            // This runs only when the window is tapped after its text has fully appeared; a tap
            // during playback just completes the current text.
            commentaryWindow.SettingCommentary(randomTitle[ran], randomText[ran]);
        };

        //２ページ目
        commentaryWindow.OnTimeEvent += () =>
        {
            //ランダムでテキスト再生
            int ran = Random.Range(0, randomText.Length);
            // This runs ten seconds after a text finishes playing by itself. A text completed
            // early by a tap schedules nothing, so timed cycling resumes only after the next tap
            // loads a new tip.
            commentaryWindow.SettingCommentary(randomTitle[ran], randomText[ran]);
        };

        //CloseButton
        main = this;
        type = UIEnum.UI_TYPE.UI_YADO;
        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            Close();
        }));

        PowerUpButton.onClick.Clear();
        PowerUpButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            // Each navigation handler opens its target screen before closing this one.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_CHARA);
            Close();
        }));

        SkillGetButton.onClick.Clear();
        SkillGetButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SKILL_LEARNING);
            Close();
        }));

        PartyButton.onClick.Clear();
        PartyButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PARTY_SELECT);
            Close();
        }));

        ItemButton.onClick.Clear();
        ItemButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SPECIAL_ITEM);
            Close();
        }));
    }

    public override void OpenMove()
    {
        base.OpenMove();

        // These lines restore what the story modes change, so a normal open starts with every
        // button usable.
        CloseButton.gameObject.SetActive(true);

        PowerUpButton.enabled = true;
        SkillGetButton.enabled = true;
        PartyButton.enabled = true;
        ItemButton.enabled = true;

        //backButton
        CloseButton.enabled = true;

        // 全キャラを非表示にする
        for (int i = 0; i < _uiCharacterAnimationMaker.CharaAnimeList.Count; i++)
        {
            // Hiding every character first leaves only the current party visible after the next
            // loop.
            _uiCharacterAnimationMaker.CharaAnimeList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < GameConst.PARTY_PLAYER_MAX; i++)
        {
            // Get_Party_List(i) gives the character index for party slot i, which is used directly
            // as an index into CharaAnimeList.
            GameObject charaObj = _uiCharacterAnimationMaker.CharaAnimeList[SaveLoad.Get_Party_List(i)].gameObject;

            // Next, x is -800 + 800*i plus a jitter from -30 to 29, since integer Random.Range
            // excludes 30. Slots 0, 1 and 2 land near -800, 0 and 800; y lands near 300.
            charaObj.SetActive(true);

            //順番に並べる　位置もランダム
            charaObj.transform.localPosition = new Vector3(-800 + i * 800 + Random.Range(-30, 30), 300 + Random.Range(-30, 30), 0f);

            //左右方向もランダム
            if (Random.Range(0, 2) == 0)
            {
                // Random.Range(0, 2) returns 0 or 1, so each character faces either way half the
                // time; a -1 x scale mirrors it.
                charaObj.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                charaObj.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }

        UpdateOkIcon();
    }

    /// <summary>
    /// Each notice icon follows one save-data check, and the new-item icon is always hidden.
    /// </summary>
    private void UpdateOkIcon()
    {
        // LevelUp判定
        if (SaveLoad.IsOkCharaLevelUp())
        {
            _powerupOkIcon.gameObject.SetActive(true);
        }
        else
        {
            _powerupOkIcon.gameObject.SetActive(false);
        }

        // SkillBook所持判定
        if (SaveLoad.MaterialData.IsHaveSkillBock())
        {
            _skillGetOkIcon.gameObject.SetActive(true);
        }
        else
        {
            _skillGetOkIcon.gameObject.SetActive(false);
        }

        // アイテムチェック
        _itemNewIcon.gameObject.SetActive(false);
    }

    public void SettingSkillGetStory()
    {
        // Only skill learning stays usable. CloseButton's component stays enabled, but its object
        // is hidden.
        CloseButton.gameObject.SetActive(false);

        PowerUpButton.enabled = false;
        SkillGetButton.enabled = true;
        PartyButton.enabled = false;
        ItemButton.enabled = false;

        //backButton
        CloseButton.enabled = true;
    }

    public void SettingSkillPowerUpStory()
    {
        // Same as the skill-learning mode, but only the power-up button stays usable.
        CloseButton.gameObject.SetActive(false);

        PowerUpButton.enabled = true;
        SkillGetButton.enabled = false;
        PartyButton.enabled = false;
        ItemButton.enabled = false;

        //backButton
        CloseButton.enabled = true;
    }
}
