/*
 * Runs the base victory states up to the pose and then turns aside. When the base step reaches
 * TREASURE, the override switches to its own states, so no treasure, item or experience windows
 * are shown. It then shakes the screen with growing force for 5 seconds, starts a fade, and after
 * 1 more second sets the battle's stage id and calls GoToStageSetting.
 */
using UnityEngine;

public class VictoryManager_DarkKing : VictoryManager
{
    /// <summary>
    /// Kept across frames by ShakeAnime; nothing in this class resets shakeNum.
    /// </summary>
    private float shakeTimer;
    private int  shakeNum;
    public VictoryManager_DarkKing(GameManager game) : base(game)
    {
    }

    public override void VictoryMove()
    {
        // The base step runs first; its switch has no cases for the DARK_KING states, so those are
        // handled only here.
        base.VictoryMove();

        switch (victory_scene)
        {
            // Caught on the same frame the base enters TREASURE, before the base TREASURE case can
            // run.
            case VictoryScene.TREASURE:
                victory_scene = VictoryScene.DARK_KING_VICTORY_WAIT;
                victory_timer = 0;
                SoundManager.main.Play(SoundManager.SOUND_TYPE.Zisin, false, 1f, 0.8f);
                ShackManager.getInstance().shake(15);
                break;

            case VictoryScene.DARK_KING_VICTORY_WAIT:
                victory_timer += Time.deltaTime;

                ShakeAnime();
                
                if (victory_timer >= 5f)
                {
                    victory_timer = 0;
                    FadeMove.getInstance().StartFade();
                    victory_scene = VictoryScene.DARK_KING_VICTORY_FADE_WAIT;
                }
                break;

            case VictoryScene.DARK_KING_VICTORY_FADE_WAIT:
                victory_timer += Time.deltaTime;
                ShakeAnime();
                if (victory_timer >= 1f)
                {
                    //ゲーム画面を黒にしてネタ仕込み
                    GameManager.getInstance().GetBattleManager().NowStageId = 205;
                    GameManager.getInstance().GoToStageSetting();
                }
                break;

        }
    }

    /// <summary>
    /// Every 0.5 s it plays the quake sound and shakes with strength 10 + 5 × count: 10, 15, 20 and
    /// so on, about ten shakes over the 5-second wait.
    /// </summary>
    private void ShakeAnime()
    {
        shakeTimer += Time.deltaTime;
        if (shakeTimer >= 0.5f)
        {
            shakeTimer = 0;
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Zisin, false, 1f, 0.8f);
            ShackManager.getInstance().shake(10+5*shakeNum);
            shakeNum++;
        }
    }
}
