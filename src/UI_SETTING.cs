/*
 * Drives the settings screen: three on/off options, BGM and SE volume sliders, and buttons for
 * help, credits and save data deletion. OnStart wires each control once. Each handler writes
 * straight into the stored system data and then redraws through UpdateSetting or
 * UpdateSoundParLabel. OpenMove pulls the stored values into the controls. SaveAll is called when
 * the screen closes and when save data is reset.
 */
using UnityEngine;

public class UI_SETTING : UIBase
{
    // ガチャ通知
    [SerializeField] private UIButton NotificationGachaButton;

    // シャッフル通知
    [SerializeField] private UIButton NotificationShuffleButton;

    // チュートリアルスライムを非表示にする
    [SerializeField] private GameObject TutorialSlimeObject;
    [SerializeField] private UIButton TutorialSlimeButton;

    // BGM音量
    [SerializeField] private UISlider BGMSlider;

    // SE音量
    [SerializeField] private UISlider SESlider;

    // チェックボックス画像
    [SerializeField] private GameObject[] CheckBoxList = new GameObject[3];

    // BGM＆SE数値
    [SerializeField] private UILabel BGMParLabel;
    [SerializeField] private UILabel SEParLabel;

    [SerializeField] private UIButton HelpButton;

    [SerializeField] private UIButton CreditButton;

    [SerializeField] private UIButton DataDeleteButton;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_SETTING;

        // ガチャ通知切替
        NotificationGachaButton.onClick.Clear();
        NotificationGachaButton.onClick.Add(new EventDelegate(() =>
        {
            // 表示切替
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            // A stored flag counts as on only when it equals 1; this toggle turns 1 into 0 and any
            // other value into 1.
            SaveLoad.MySystemData.SetNotificationGacha(SaveLoad.MySystemData.GetNotificationGacha() == 1 ? 0 : 1);
            UpdateSetting();
        }));


        // シャッフル通知切替
        NotificationShuffleButton.onClick.Clear();
        NotificationShuffleButton.onClick.Add(new EventDelegate(() =>
        {
            // 表示切替
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            SaveLoad.MySystemData.SetNotificationShuffle(SaveLoad.MySystemData.GetNotificationShuffle() == 1 ? 0 : 1);
            UpdateSetting();
        }));

        // チュートリアルスライム非表示切替
        TutorialSlimeButton.onClick.Clear();
        TutorialSlimeButton.onClick.Add(new EventDelegate(() =>
        {
            // 表示切替
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            SaveLoad.MySystemData.SetTutorialSlime(SaveLoad.MySystemData.GetTutorialSlime() == 1 ? 0 : 1);
            UpdateSetting();
            // Refreshes the home screen's help right away, so the slime option takes effect
            // without reopening home.
            UI_HOME.main.UpdateHelp();
        }));

        // BGMSliderで値を変更したら発火
        BGMSlider.onChange.Clear();
        BGMSlider.onChange.Add(new EventDelegate(() =>
        {
            // BGM
            // 音量調整
            float percent = BGMSlider.value * 100;
            SaveLoad.MySystemData.SetBGM((int)percent);
            UpdateSoundParLabel();
            
            // Pushes the new volume to the playing BGM; the SE handler below makes no such call
            // and only stores the value and updates the label.
            SoundBgm.main.UpdateVoluem();
        }));

        // SESliderで値を変更したら発火
        SESlider.onChange.Clear();
        SESlider.onChange.Add(new EventDelegate(() =>
        {
            // SE
            // 音量調整
            float percent = SESlider.value * 100;
            SaveLoad.MySystemData.SetSE((int)percent);
            UpdateSoundParLabel();
        }));

        HelpButton.onClick.Clear();
        HelpButton.onClick.Add(new EventDelegate(() =>
        {
            // ヘルプ表示
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            // Opens help and then closes settings, and that Close also saves the current values.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HELP);

            // close
            Close();
        }));

        CreditButton.onClick.Clear();
        // Shows the credits in a large OK dialog with no parent object. The bracketed hex codes
        // are label colour tags, and [-] ends the colour.
        CreditButton.onClick.Add(new EventDelegate(() =>
        {
            // このゲームを作った人とか表示
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            //テキストの生成など
            DialogManager
                .GetInstance()
                .createDialog(
                    null,
                    "制作这个游戏的人",
                    "[ff0000]制作[-]\n示例游戏工作室\n" +
                    "[ff0000]策划・企画及其他[-]\n张三\n" +
                    "[ff0000]制作人[-]\n李四\n" +
                    "[ff0000]美术[-]\nARTIST EXAMPLE\u00A0王五\n" +
                    "[ff0000]使用音乐[-]\n示例音效\n" +
                    "[ff0000]特别鸣谢[-]\nALPHA\u00A0BETA\u00A0GAMMA\u00A0DELTA",
                    DialogBase.DIALOG_TYPE.OK,
                    DialogBase.SCREEN_SIZE.L
                    );
        }));

        DataDeleteButton.onClick.Clear();
        DataDeleteButton.onClick.Add(new EventDelegate(() =>
        {
            // セーブデータを消すボタン
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            // Deletion needs three YES answers in a row, and each OnYes opens the next dialog.
            // Answering NO at any step leaves the data untouched; only closing the final OK dialog
            // resets it.
            DialogManager.GetInstance().createDialog(
                                    this.gameObject,
                                    "存档删除",
                                    "删除存档的话\n至今为止的一切都会化作泡影！\n要删除存档吗？"
                                    , DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S
                                ).OnYes = () =>
                                {
                                    DialogManager
                                        .GetInstance()
                                        .createDialog(this.gameObject, "当真？", "确定不是手滑按错？\n可别后悔哦？\n不能恢复哦！", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S)
                                        .OnYes = () =>
                                        {
                                            DialogManager
                                                .GetInstance()
                                                .createDialog(this.gameObject, "这是最后了", "那就删！\n没改变主意吧？", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S)
                                                .OnYes = () =>
                                                {
                                                    DialogManager.GetInstance().createDialog(this.gameObject, "存档已删除！", "按下这个按键的一瞬间，存档就删除完成了！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S).OnClose = () =>
                                                    {
                                                        // Resets save data to defaults, writes it out and
                                                        // reloads the game scene, so every screen starts
                                                        // again from the fresh data.
                                                        SaveLoad._InitializeSaveData();
                                                        SaveLoad.SaveAll();
                                                        UnityEngine.SceneManagement.SceneManager.LoadScene("game");
                                                    };
                                                };
                                        };
                                };
        }));
    }

    public override void OpenMove()
    {
        // The controls are refreshed from the stored values on each open, after the base open
        // step.
        base.OpenMove();
        UpdateSetting();
    }
    //================================================================
    public override void Close()
    {
        // Saving before the base close keeps every toggle and volume change made while the screen
        // was open.
        SaveLoad.SaveAll();
        base.Close();
    }
    //================================================================
    private void UpdateSetting()
    {
        CheckBoxList[0].gameObject.SetActive(SaveLoad.MySystemData.GetNotificationGacha() == 1 ? true : false);
        CheckBoxList[1].gameObject.SetActive(SaveLoad.MySystemData.GetNotificationShuffle() == 1 ? true : false);
        CheckBoxList[2].gameObject.SetActive(SaveLoad.MySystemData.GetTutorialSlime() == 1 ? true : false);

        // Stored volumes are percentages, so a stored 75 puts the slider at 0.75.
        BGMSlider.value = SaveLoad.MySystemData.getbgm() / 100.0f;
        SESlider.value = SaveLoad.MySystemData.getse() / 100.0f;
        UpdateSoundParLabel();


        // スライムヘルプが表示可能ライン以上ならスライムヘルプ表示切替を出す
        int helpStep = SaveLoad.GetTutorialHelp();
        // The slime option row is shown only once the tutorial help step reaches 11; below that it
        // stays hidden.
        if (helpStep >= 11)
        {
            TutorialSlimeObject.gameObject.SetActive(true);
        }
        else
        {
            TutorialSlimeObject.gameObject.SetActive(false);
        }
    }
    //================================================================
    private void UpdateSoundParLabel()
    {
        // Shows each slider position as a truncated percentage, matching the value the slider
        // handlers store.
        BGMParLabel.text = ((int)((BGMSlider.value * 100))).ToString() + "%";
        SEParLabel.text = ((int)((SESlider.value * 100))).ToString() + "%";
    }
    //================================================================
}
