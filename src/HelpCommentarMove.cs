/*
 * Turns the commentary window into a tip character that swaps in a random one-line hint for the
 * current scene about every ten seconds. Each frame OnMove counts UpdateTimer down. At zero,
 * SettingRandomText picks from the home, battle or boss list, and the SettingCommentary override
 * resets the timer to ten. FirstSetting runs from the base Awake and leaves the timer at one
 * second, so the first hint appears about a second after start.
 */
using UnityEngine;

public class HelpCommentarMove : CommentaryWindow
{
    //-------------------------------------------
    // チュートリアルのタイプ
    //-------------------------------------------
    public enum Tutorial_Scene
    {
        Gacha,
        Chara,
        Quest,
        BattleAttack,
        BattleAttackAuto,
        BattleSpecial,
        BattleSpecialEnd,
        BattleVictory,
        Ranking,
        Boss,
        BossEnd,

        Free,
    }

    private float UpdateTimer = 0f;

    //Home
    private string[] _homeMsgs = {
        "用金币强化技能！战斗力UP！",
        "每小时可转1次民家扭蛋！战斗力UP！",
        "花费宝珠可转城堡扭蛋！战斗力超级UP！",
        "道具无需装备也能发挥效果！",
        "记得用技能书学习技能。战斗力UP！",
        "做培养任务能获得技能。帮助技能觉醒！",
        "普通任务可用来收集道具。战斗力UP！",
        "BOSS都带着好宝贝。干掉他们都抢过来！",
        "首次完成任务可获得宝珠！哈哈！",
        "每天可获得1次排行榜奖励！和其他勇者们比一比吧！",
        "打不赢了就重置任务LV！敌人会变回杂鱼的！",
        "点那只白鸡可获得宝珠哦！",
        "人物Lv提升后，其技能Lv的上限也会提高！",
        "让技能觉醒可学会觉醒技！",
        "通过降防可最多增加(至？)2倍伤害！",
        "通过降攻可最多减少(至？)2/3伤害！",
    };

    //Battle
    private string[] _battleMsgs = {
        "点击某个敌人就会命令人物揍它！",
        "有剑型标志的敌人会发动攻击！在那之前灭了它！",
        "点击下方按钮就能发动奥义！",
        "HP降为0则输，干掉BOSS则赢！",
        "战斗基本是自动进行的，没必要连点！",
        "一般来说集中攻击敌人密集处比较好",
        "箱子里装着很多金币，注意打破它们！",
        "点左下的按钮可切换到自动模式",
        "点右下的按钮可令战斗速度翻倍",
        "点击[手动]按钮后会切换为[自动]模式",
        "自动模式下，人物将自动释放奥义",
        "自动模式下，通关结算界面也会自动推进",
        "点右下方的▲按钮可提高战斗速度",
        "汽油桶也可用雷电来引爆！",
    };

    //Boss
    private string[] _bossMsgs = {
        "注意攻击敌人的弱点！可造成5倍伤害！",
        "BOSS会掉落稀有道具，快去搜刮它们吧！",
    };

    protected override void FirstSetting()
    {
        base.FirstSetting();
        SettingCommentary(string.Empty, string.Empty);
        // This must come after SettingCommentary, which would otherwise leave the timer at 10.
        UpdateTimer = 1f;
    }

    protected override void OnMove()
    {
        base.OnMove();

        //文脈時間を更新する
        UpdateTimer -= Time.deltaTime;
        // The countdown starts when text is set, not when it finishes playing, so a long hint
        // spends part of its ten seconds on playback.
        if (UpdateTimer <= 0)
        {
            //OKになった時点で更新する
            SettingRandomText();
        }
    }

    public void UpdateComment()
    {
    }

    //文節を新しくするのでtimerをリフレッシュ
    public override void SettingCommentary(string title, string text)
    {
        base.SettingCommentary(title, text);
        UpdateTimer = 10f;
    }

    private void SettingRandomText()
    {
        GameManager.GAME_SCENE sceneType = GameManager.getInstance().getScene();
        string msg = string.Empty;

        switch (sceneType)
        {
            case GameManager.GAME_SCENE.STAGE_SELECT:
                //ホーム画面ではないならとばす
                if (UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME))
                {
                    // Returning here skips SettingCommentary, so UpdateTimer stays at or below
                    // zero and this check repeats every frame until it reports false.
                    return;
                }
                // Integer Random.Range excludes its upper bound, so every index from 0 to Length-1
                // can be picked.
                msg = _homeMsgs[Random.Range(0, _homeMsgs.Length)];
                break;

            case GameManager.GAME_SCENE.BATTLE_SCENE:
                msg = _battleMsgs[Random.Range(0, _battleMsgs.Length)];
                break;

            case GameManager.GAME_SCENE.BOSS_SCENE:
                msg = _bossMsgs[Random.Range(0, _bossMsgs.Length)];
                break;

            default:
                // Other scenes still reset the timer; the window plays only the colour tags, and
                // another ten seconds begin.
                msg = string.Empty;
                break;
        }
        // With the base prefix this becomes "[000000][ffffff]" plus the hint, so playback spends
        // two ticks skipping tags before the first character.
        SettingCommentary(string.Empty, "[ffffff]" + msg);
    }
}
