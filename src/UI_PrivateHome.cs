/*
 * Runs the free item draw screen: a commentary character with random tips, a stock or countdown
 * label, and a run button that spends every stored free draw at once. GoRun picks a treasure kind
 * per draw, grants the items through TreasureBoxManager, resets the free count and saves, then
 * plays the drop animation behind an input-blocking window. After a delay, RunEffectEnd opens the
 * item result screen; closing that screen runs ResultCloseAction and the first-time tutorial
 * dialog. The protected virtual members let a subclass change the texts, draw count, cost, odds
 * and effect position.
 */
using UnityEngine;
using System.Collections.Generic;


public class UI_PrivateHome : UIBase {

    [SerializeField]
    private UIButton CloseButton;
    [SerializeField]
    protected UIButton RunButton;  
    [SerializeField]
    private UILabel TimeLabel;
    [SerializeField]
    tk2dSpriteAnimator originalTreasure;
    [SerializeField]
    GameObject treasureEffectWindow;
    [SerializeField]
    GameObject notTouchWindow;
    [SerializeField]
    List<tk2dSpriteAnimationClip> animationClip;

    public const int MAX_DROP = 10;
    PrivateHomeDropEffect privateHomeDropEffect;
    protected CommentaryWindow commentaryWindow;
	protected int GachaNum;
    bool isResultClose;

    public override void OnStart( UIManager manager ){
        // The blocking window starts hidden and is shown only while the drop animation plays.
        notTouchWindow.gameObject.SetActive(false);                
        privateHomeDropEffect = new PrivateHomeDropEffect(originalTreasure, treasureEffectWindow);
        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
        

        string titleName = TitleName();
        commentaryWindow.SettingCommentary(titleName, FirstMsg());

        string[] randomText = RandomMsg();
        string[] randomTitle = RandomTitle();

        // Touch and timer events both show a random tip. One index picks both the title and the
        // text, so RandomTitle must return at least as many entries as RandomMsg.
        commentaryWindow.OnTouchEvent += () =>
        {
            int num = Random.Range(0, randomText.Length);

            commentaryWindow.SettingCommentary(randomTitle[num], randomText[num]);
        };
        commentaryWindow.OnTimeEvent += () =>
        {
            int num = Random.Range(0, randomText.Length);

            commentaryWindow.SettingCommentary(randomTitle[num], randomText[num]);
        };

        SettingCharaAnime();


        base.OnStart( manager );
        this.type = UIEnum.UI_TYPE.UI_PRIVATE_HOME;
        

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(delegate
        {
            // Closing returns to the draw selection screen, which is the screen that opens this
            // one.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL);
            this.Close();
        }));

        RunButton.onClick.Clear();
        RunButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
			GoRun(GetMaxGachaNum());
        }));

    }

    protected virtual void SettingCharaAnime()
    {
        commentaryWindow.SettingCharaAnime("Home_Gacha1");
    }

    protected virtual string TitleName()
    {
        return "民家扭蛋";
    }

    protected virtual string FirstMsg()
    {
        return "哦，这不是勇者殿下吗！到这样破落的民家来有何贵干呢！还是赶快去击退怪物吧！";
    }

    protected virtual string[] RandomMsg()
    {
        return new string[]{
			"获得已经持有的道具时Lv貌似会上升。不过药草什么的就算Lv上升了也没啥大用",
            "噫ー！不要再乱翻别人的家了ー！",
            "那，那是婆婆留下的纪念品！不要拿走啊〜！",
            "去民家翻箱倒柜，按照法律1小时只能去1次。还请注意一下",
			"我家里能找到的也就是药草和消毒草之类的便宜货而已！真的，相信我！所以请放过我家吧！",
			"呜呜・・不但要缴纳勇者税，还要被翻箱倒柜・・这下棺材本都没了！我完了！",
			"民家的「搜索权」（扭蛋）是1小时1次\u3000最大可保留10次。一次一次地搜索比较麻烦，存起来集中搜索也不错",
			"家里都被你搞成这样了，请你至少把魔王干掉吧！",
			"说是勇者，其实与盗贼无异！闲王无能，老百姓倒霉。呃……刚才的话当我没说！千万别告发我！",
			"自从闲王继位，这个国家就没发生过好事"
        };
    }

    protected virtual string[] RandomTitle()
    {
        return new string[]{
			"道具的Lv提升",
            "平民的悲鸣",
            "平民的悲鸣2",
            "搜索间隔是1小时1次",
            "多多收集道具吧",
            "勇者税",
            "搜索可累积10次",
            "平民的愿望",
            "国王的坏话",
            "国王的坏话2"
        };
    }

	public override void Move ()
	{
		base.Move ();

        // The free draw count is refreshed every frame before the label and button state are
        // chosen.
        SaveLoad.GachaData.UpdateFreeGachaNUM();

        if (SaveLoad.GachaData.IsFreeGachaOk())
        {
            TimeLabel.text = "[0033ff]" + SaveLoad.GachaData.GetFreeGachaNum() + "次搜索权。";
            RunButton.enabled = true;
            RunButton.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
        }
        else
        {
            System.TimeSpan timeSp = SaveLoad.getRestTimeSpan(12);

            // restHour reduces to minus the span's hours, and minutes and seconds are shown as
            // their complement to 59. For example, a span of 0:20:15 displays 0:39:44.
            int restHour    =    (1 - timeSp.Hours) - 1;
            int restMinute  =    (59 - timeSp.Minutes);
            int restSecond  =    (59 - timeSp.Seconds);

            string minuteMsg = restMinute.ToString().PadLeft(2,'0');
            string secondMsg = restSecond.ToString().PadLeft(2,'0');

            TimeLabel.text = "[ff0000]距离下次可以搜索 还有\u00A0" + restHour + ":" + minuteMsg + ":" + secondMsg;
            RunButton.enabled = false;
            RunButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        }
	}

    protected virtual void GoRun( int numRandom ){
        MakeSpecialItemParameterWindow.MemoryBeforeItemData();
        List<CsvLoadBase.DropData> dropMasterData = uiManager.GetHomeManager().HomeDropMasterData.GetPrivateHomeDrop();
        List<int> randomList = new List<int>();
        UIManager.getInstance().ClearItemResultData();
        // Each draw chooses a kind and grants that kind's random and fixed treasure lists; the
        // kinds are kept in order for the animation.
        for(int i = 0 ; i < numRandom ; ++ i){
            int kind = RandomTreasureKind();
            TreasureBoxManager.GetInstance().SettingGiveDropTreasure(dropMasterData[kind].TreasureDataList, dropMasterData[kind].fixednessTreasureDataList);
            randomList.Add(kind);
        }

        // The cost and the save happen before the animation, so the draw is already saved if the
        // screen is left during it.
        DelMaterial();
        SaveLoad.SaveAll();

        StartCoroutine( privateHomeDropEffect.PlayAnimation(randomList, GetBaseEffectYPoint()) );
        notTouchWindow.gameObject.SetActive(true);
        // The result screen opens after 0.8 s plus 0.3 s per draw; for example, 10 draws wait 3.8
        // s.
        Invoke("RunEffectEnd", 0.8f + numRandom * 0.3f);

		GachaNum = numRandom;
    }

	protected virtual void DelMaterial(){
		SaveLoad.GachaData.ResetFreeGachaNum();
	}

    protected virtual int GetMaxGachaNum()
    {
        return SaveLoad.GachaData.GetFreeGachaNum();
    }

    protected virtual int RandomTreasureKind()
    {
        // Range(0, 100) gives 0 to 99, so NORMAL covers 0–60 (61%), CLOVER 61–85 (25%), CHANNEL
        // 86–98 (13%) and CHANCE only 99 (1%). GoRun uses the value as an index into
        // dropMasterData, so that list follows the enum order.
        int kindRandomNum = UnityEngine.Random.Range(0, 100);        
        int kind = 0;

        if (kindRandomNum <= 60)
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.NORMAL;
        }
        else if (kindRandomNum <= 85)
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.CLOVER;
        }
        else if (kindRandomNum <= 98)
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.CHANNEL;
        }
        else
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.CHANCE;
        }

        return kind;
    }

    protected virtual float GetBaseEffectYPoint()
    {
        return 80f;
    }

    void RunEffectEnd()
    {
        commentaryWindow.OnOffCommentObject(false);
        notTouchWindow.gameObject.SetActive(false);

        UIBase base_ui = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA);

        // The flag is reset on each run, so ResultCloseAction runs only once per run even if the
        // result screen's OnClose fires again.
        isResultClose = false;
            
        base_ui.OnClose += delegate()
        {
            commentaryWindow.OnOffCommentObject(true);                        

            if (!isResultClose)
            {
                ResultCloseAction();
                isResultClose = true;
            }

            // On the first run, with help step 0, the tutorial step advances to 1 and is saved. A
            // dialog then appears with time scale 0, and time resumes when the dialog closes.
            if (SaveLoad.GetTutorialHelp() == 0)
            {
                SaveLoad.SetTutorialFirstHelp(1);
                SaveLoad.SaveAll();
                UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();

                DialogBase dialog = DialogManager.GetInstance().createDialog(null, "接下来是强化", "那个老头子藏了不少好货嘛!\n[ff0000]约10小时[-]后再去搜索吧！\n接下来使用金钱进行技能强化吧！\n进入[ff0000]「编队/强化」[-]界面吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);


                Library.timeScaleChange(0f);
                dialog.OnClose += delegate
                {
                    Library.timeScaleChange(1f);
                };
            }

        };
    }

    protected virtual void ResultCloseAction()
    {

    }
}
