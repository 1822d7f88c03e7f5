/*
 * Drives the home screen as a UIBase. OnStart wires the two settings buttons and the help comment
 * managers, then publishes the instance in main. OpenMove resets the battle power label, restarts
 * a polling coroutine and switches to the non-battle layout. While the screen is current, Move
 * shows or hides the settings button from the open-to-outside check and answers Escape with a quit
 * dialog. PeriodicUpdateStatus refreshes the bottom buttons every half second, and
 * ActionMapRoutePoint opens the screen for a map route point. OpenMove calls through main, so
 * OnStart must have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_HOME : UIBase
{
    public static UI_HOME main;

    /// <summary>
    /// These are the route point kinds passed to ActionMapRoutePoint. NONE, like any unlisted
    /// value, only clears the UI back to home.
    /// </summary>
    public enum ACTION_KIND_MAPROUTE
    {
        NONE,
        CAMP,
        SHOP,
        PRIVATE,
        RANK,
        QUEST,
    }

    [SerializeField]
    private UIButton SettingButton = null;
    [SerializeField]
    private UIButton SettingButtonBattle = null;

    /// <summary>
    /// 宿屋のマーク
    /// </summary>
    [SerializeField]
    private GameObject EventIconYado = null;
    /// <summary>
    /// 出口のマーク
    /// </summary>
    [SerializeField]
    private GameObject EventIconExit = null;
    /// <summary>
    /// 通常ダンジョンのマーク
    /// </summary>
    [SerializeField]
    private GameObject EventIconNormalDungeon = null;
    /// <summary>
    /// ストーリーダンジョンのマーク
    /// </summary>
    [SerializeField]
    private GameObject EventIconStoryDungeon = null;

    /// <summary>
    /// バトルポイント制御用クラス
    /// </summary>
    [SerializeField]
    private UITopStatus uITopStatus = null;

    [SerializeField]
    private UI_HOME_UnderUI underUI = null;
    //ヘルプコメント制御用クラス
    public HelpCommentManager HelpCommentManagerBaseHome { get; private set; }
    /// <summary>
    /// Both properties are assigned from the serialized managers in OnStart, so they are null
    /// before it runs.
    /// </summary>
    public HelpCommentManager HelpCommentManagerBaseBattle { get; private set; }

    [SerializeField]
    private HelpCommentManager HelpCommentManagerObject = null;
    [SerializeField]
    private HelpCommentManager HelpCommentManagerObjectBattle = null;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        type = UIEnum.UI_TYPE.UI_HOME;

        // 説明コメント
        HelpCommentManagerBaseHome = this.HelpCommentManagerObject;
        HelpCommentManagerBaseHome.FirstSetting();
        
        // 説明コメント
        HelpCommentManagerBaseBattle = this.HelpCommentManagerObjectBattle;
        HelpCommentManagerBaseBattle.FirstSetting();

        // Clearing before adding keeps a single handler even if OnStart runs again.
        SettingButton.onClick.Clear();
        SettingButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play( SoundManager.SOUND_TYPE.select ,false,1f,0.8f);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SETTING);
        }));
        
        SettingButtonBattle.onClick.Clear();
        SettingButtonBattle.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play( SoundManager.SOUND_TYPE.select ,false,1f,0.8f);                       
            // The battle-mode settings button hands off to UI_Battle.main's escape dialog.
            UI_Battle.main.EscapeOpen();
        }));

        // main is set last, and OpenMove and other classes reach this screen through it.
        main = this;        
    }

    //入ったときの動き
    public override void OpenMove()
    {
        //戦闘textを表示
        SettingBattlePoint();

        // Blocks route input for 1.4 seconds after the screen opens.
        RouteManager.GetInstance().SetInputStopTimer( 1.4f );

        if( GameManager.getInstance().getScene() == GameManager.GAME_SCENE.STAGE_SELECT )
        {
            SoundBgm.main.playBgm( GameEnum.SOUND_TYPE_BGM.stageSelect ,true);
        }

        // Stopping all coroutines first keeps a reopen from stacking a second polling loop.
        StopAllCoroutines();
        StartCoroutine( PeriodicUpdateStatus() );

        GameManager.getInstance().UpdateRankingData();

        // アクティブにするUIを切り替えます
        UI_HOME.main.ChangeBattleMode(false);
        base.OpenMove();
    }
    
    //UIがメインの時の動作
    public override void Move()
    {
        base.Move();

        // Ads are hidden on every frame while this screen is current.
        GameManager.getInstance().AdMobManagerBase.HideAds();

        //マップが見える時は設定ボタンを表示しない
        if (this.uiManager.is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME))
        {
            SettingButton.gameObject.SetActive( false );
        }
        else
        {
            SettingButton.gameObject.SetActive( true );
        }

        // タブレットの「戻る」ボタン = ESCキー 対応
        if ( Input.GetKeyDown( KeyCode.Escape ) && UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME))
        {
            // A new Yes/No dialog is created on each Escape press, and only Yes quits the
            // application.
            DialogManager.GetInstance().createDialog( null ,"退出游戏" ,"要退出游戏吗？" ,DialogBase.DIALOG_TYPE.YES_NO ,DialogBase.SCREEN_SIZE.S ).OnYes += () => 
            {
                Application.Quit();
            };
        }
    }

    //出るときの動作
    public override void Close()
    {
        base.Close();
    }

    //バトルポイントの表示
    public void SettingBattlePoint()
    {
        //バトルポイント部分　
        uITopStatus.SettingLabelTrueBattlePower(true);
    }

    /// <summary>
    /// アクティブにするUIを切り替えます
    /// </summary>
    public void ChangeBattleMode( bool battleMode )
    {
        //現在のモードが戦闘モードならば、フラグを真にしてTOP左下の説明ラベルは非表示にする
        if(battleMode)
        {
            underUI.gameObject.SetActive( false );
            SettingButton.gameObject.SetActive( false );
            SettingButtonBattle.gameObject.SetActive( true );
        }
        else
        {
            underUI.gameObject.SetActive( true );
            SettingButton.gameObject.SetActive( true );
            SettingButtonBattle.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// ヘルプの更新を行う
    /// </summary>
    public void UpdateHelp()
    {
        HelpCommentManagerBaseHome.UpdateTutorial();
        HelpCommentManagerBaseBattle.UpdateTutorial();
    }

    /// <summary>
    /// 時間ごとに下部ボタンの表示を更新する
    /// </summary>
    /// <returns></returns>
    private IEnumerator PeriodicUpdateStatus()
    {
        var wait = new WaitForSeconds( 0.5f );
        // The first refresh waits 0.2 seconds, then repeats every 0.5 seconds until the coroutine
        // is stopped.
        yield return new WaitForSeconds( 0.2f );

        while( true )
        {
            underUI.UpdateUnderUI();
            yield return wait;
        }
    }

	#region MapRoute用 クエストなどから 

	public void ActionMapRoutePoint( ACTION_KIND_MAPROUTE dispType )
	{
        // The UI is cleared back to home before any other screen opens.
        UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.UI_HOME);

        switch ( dispType )
        {
            case ACTION_KIND_MAPROUTE.SHOP:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL);
                break;
            case ACTION_KIND_MAPROUTE.CAMP:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
                break;
            case ACTION_KIND_MAPROUTE.PRIVATE:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL);
                break;
            case ACTION_KIND_MAPROUTE.QUEST:
                // The stage select result is cast to UI_TOPSTAGE_SEL, and its OnNotSelectQuest
                // callback is cleared.
                UI_TOPSTAGE_SEL uiStageSel = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL) as UI_TOPSTAGE_SEL;
                uiStageSel.OnNotSelectQuest = null;
                break;
            case ACTION_KIND_MAPROUTE.RANK:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_RANK);
                break;
            default:
                break;
        }
	}

	#endregion
}
