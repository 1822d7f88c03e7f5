/*
 * Game-over screen: opening stops all sound, adds a fade flash, plays the game-over sound and
 * drops the message into place. After 3.5 seconds, end clears enemies, resets the boss and shows a
 * dialog chosen by the saved lose count. Counts 0 to 3 each show a hint, and counts 0, 1 and 3
 * grant rewards when that dialog closes. Later counts show a three-button choice. The lose count
 * is raised each time a dialog is built, so each game over moves to the next case.
 */
using UnityEngine;


public class UI_GAMEOVER : UIBase {

    /// <summary>
    /// Assigned in OnStart, so it refers to the most recently started instance.
    /// </summary>
    public static UI_GAMEOVER main;


    [SerializeField] GameObject msgObj;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_GAMEOVER;
        main = this;
    }

    public override void OpenMove()
    {
        base.OpenMove();

        //SE・BGM停止
        SoundManager.main.allStop();
        //画面エフェクト追加
        Flash flash = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash;
        flash.FlashSetting(Flash.FLASH_TYPE.Fade);
        flash.SetEffectPattern(4);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_gameover, false);
        iTween.Stop(msgObj);
        msgObj.transform.localPosition = new Vector3(0f, 450f, 0f);
        // The tween takes 2 seconds, so the message rests for 1.5 seconds before end runs at 3.5
        // seconds.
        iTween.MoveTo(msgObj, iTween.Hash("y", 300, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));

        Invoke("end", 3.5f);
    }

    void end()
    {
        iTween.Stop(msgObj);

        EnemyManager.getInstance().EnemyClear();
        BossManager.getInstance().InitBoss();

         //ダイアログを生成 
        DialogCreate();
    }


    //ダイアログを生成
    private void DialogCreate()
    {
        // Counts 0 to 3 pick a hint dialog, and any other value falls to the three-button default.
        switch (SaveLoad.GetLose())
        {
            case 0:
                DialogBase dialog1 = DialogManager.GetInstance().createDialog(base.gameObject, "游戏结束", "有好好学习技能吗？\n学会技能之后会在战斗中自动使出！\n这个技能书你拿去吧，在\n[ff0000]强化/编成[-]中进行[ff0000]技能习得[-]吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                dialog1.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                // Rewards are granted only when the dialog closes, just before returning home.
                dialog1.OnClose += () =>
                {
                    SaveLoad.MaterialData.AddSkillBock(0, 3);
                    SaveLoad.MaterialData.AddSkillBock(1, 3);
                    GoHome();
                };
                break;
            case 1:
                DialogBase dialog2 = DialogManager.GetInstance().createDialog(base.gameObject, "游戏结束", "技能Lv还不够啊？\n技能Lv提升后战斗力也会提升！\n这些钱拿去吧，在\n[ff0000]强化/编成[-]中进行[ff0000]技能强化[-]吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                dialog2.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                dialog2.OnClose += () =>
                {
                    SaveLoad.MaterialData.addGold(100000);
                    ItemManager.getInstance().createItem(Vector3.zero, 100000, ItemMove.ITEM_TYPE.GOLD, false);
                    GoHome();
                };
                break;
            case 2:
                DialogBase dialog3 = DialogManager.GetInstance().createDialog(base.gameObject, "游戏结束", "完成过培养任务了吗？\n通过技能习得，赚经验值，赚钱\n来提升战斗力吧！\n挑战回数是有限的，但过一段时间就会恢复\n所以要挑战多少次都可以！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                dialog3.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                dialog3.OnClose += () =>
                {
                    GoHome();
                    
                };
                break;
            case 3:
                DialogBase dialog4 = DialogManager.GetInstance().createDialog(base.gameObject, "游戏结束", "又失败了吗！\n那就只能扭蛋了！\n使用宝珠进行城堡扭蛋！\n运气好获得角色专用「道具」\n的话就能大幅提升战斗力了！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                dialog4.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                dialog4.OnClose += () =>
                {
                    SaveLoad.MaterialData.AddCristal(120);
                    ItemManager.getInstance().createItem(Vector3.zero, 120, ItemMove.ITEM_TYPE.CRISTAL, false);
                    GoHome();
                };
                break;
            default:
                DialogBase dialog5 = DialogManager.GetInstance().createDialog(base.gameObject, "游戏结束", "遗憾啊！勇者们力尽了！\n※提示\u3000使用可提升角色技能Lv！使用技能书可习得技能！获得同样技能时即可使技能觉醒！多多收集「道具」提升基础战斗力！", DialogBase.DIALOG_TYPE.THREE, DialogBase.SCREEN_SIZE.S);
                dialog5.SetThreeButtonLabel("返回城镇", "重新挑战", "任务");
                // Buttons: one goes home; two closes and opens stage settings; three closes and
                // opens stage selection.
                dialog5.OnOneButton = () =>
                {
                    GoHome();
                };
                dialog5.OnTwoButton = () =>
                {
                    Close();
                    GameManager.getInstance().GoToStageSetting();
                };
                dialog5.OnThreeButton = () =>
                {
                    Close();
                    UI_TOPSTAGE_SEL sel = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL) as UI_TOPSTAGE_SEL;
                    // If stage selection is left without choosing a quest, this rebuilds the
                    // dialog once and then unhooks itself. The rebuild calls AddLose again, so the
                    // count rises once more.
                    sel.OnNotSelectQuest = () => {
                        DialogCreate();
                        sel.OnNotSelectQuest = null;
                    }; 
                };
                dialog5.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                break;
        }
        // Runs right after the dialog is created rather than when it closes, so the count is
        // already advanced while the player reads it.
        SaveLoad.AddLose();
    }

    private void GoHome()
    {
        Close();
        GameManager.getInstance().InitMaterialAndGoHome();
    }

    /// <summary>
    /// Clears every effect, including the flash made in OpenMove, before the base close.
    /// </summary>
    public override void Close()
    {
        EffectManager.main.EffectClear();
        base.Close();
    }
}
