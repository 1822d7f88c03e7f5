/*
 * A castle gacha screen built on UI_PrivateHome that is paid for with crystals. The one-draw
 * button and the multi-draw button both reach GoRun. GoRun checks the balance against
 * GameConst.CRISTAL_GACHA_COST per draw, keeps the total in _useCristal for DelMaterial to spend,
 * and adds to a draw counter. RandomTreasureKind picks only the last four treasure kinds, and
 * GetMaxGachaNum sets the multi-draw count. After a result closes, the draw counter decides
 * whether a review dialog appears.
 */
using UnityEngine;

public class UI_CASTLE_GACHA : UI_PrivateHome
{
    [SerializeField]
    UIButton OneRunButton;

    [SerializeField]
    UIButton DetailButton;

    //所持クリスタル
    [SerializeField]
    UILabel RunOneGachaCristalLabel;

    [SerializeField]
    UILabel RunGachaNumLabel;
    [SerializeField]
    UILabel RunGachaCristalLabel;

    /// <summary>
    /// The crystal cost of the current run, set in GoRun and spent in DelMaterial.
    /// </summary>
    int _useCristal;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        type = UIEnum.UI_TYPE.UI_CASTLE_GACHA;

        OneRunButton.onClick.Clear();

        OneRunButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1f, 0.8f);
            GoRun(1);
        }));
        

        DetailButton.onClick.Clear();

        //ふだん
        DetailButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1f, 0.8f);
            DialogManager.GetInstance().createDialog(null, "概率明示", "[ffff00]★6\u3000道具\u00A0\u00A03%\n[ff0000]★5\u3000道具\u00A0\u00A07%\n[ff44ff]★4\u3000道具\u00A015%\n[8888ff]★3\u3000道具\u00A025%\n[44ff44]★2\u3000道具\u00A050%", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
         
        }));

        //所持クリスタル表示
        RunOneGachaCristalLabel.text = GameConst.CRISTAL_GACHA_COST + "个";

    }

    protected override void SettingCharaAnime()
    {
        commentaryWindow.SettingCharaAnime("Home_Gacha2");
    }

    protected override string TitleName()
    {
        return "城堡扭蛋";
    }

    protected override string FirstMsg()
    {
        return "做得好，勇者殿下！这里可以悄悄开启传说的宝箱。作为代价需要提供宝珠！也就是所谓的扭蛋了！";
    }

    protected override string[] RandomMsg()
    {
        string[] strList = { "出现的道具全都是[ff0000]角色专用武具[-]。是和其他道具不在一个档次的强力物品！",
				"这些传说道具也希望能为勇者殿下所用吧！而在下则可以靠宝珠来敛财！真是双赢啊！",
				"托勇者殿下的福，我们的国家也看见希望了！大家都对勇者殿下非常尊敬！",
				"贤王大人是武具收藏家。城堡里有大量的优秀武具",
				"别看贤王大人那样，其实也是个马大哈。稍微少几个道具他是不会发现的，放心吧！呃，不过他也有可能是另有目的，所以故意睁只眼闭只眼的",
				"根据扭蛋得到的道具来决定成员也是个办法。",
				"出现同样道具的话[ff0000]道具的Lv会上升。[-]Lv越高效果越强，但上升速度会越来越慢",
				"刚开始出现怪物的时候，城里派出100名士兵前去讨伐大王史莱姆，结果被打得七零八落，大家都差点没命"
                    };

        return strList;
    }

    protected override string[] RandomTitle()
    {
        string[] strList = { "城堡扭蛋获取物品",
				"WINWIN",
				"兵士的尊敬",
				"关于国王",
				"关于国王2",
				"道具建议",
				"道具的Lv提升",
				"兵士的战斗力"
                    };


        return strList;
    }

    protected override int RandomTreasureKind()
    {
        // Integer Range gives 0 to 99: TREASURE5 takes 50 values, TREASURE6 25 (50-74), TREASURE7
        // 22 (75-96) and TREASURE8 3 (97-99).
        int num = Random.Range(0, 100);

        int kind = 0;
        //高確率
        if (num < 50)
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.TREASURE5;
        }
        else if (num < 75)
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.TREASURE6;
        }
        else if (num < 97)
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.TREASURE7;
        }
        else
        {
            kind = (int)PrivateHomeDropEffect.TREASURE_TYPE.TREASURE8;
        }
        return kind;
    }

    public override void OpenMove()
    {
        base.OpenMove();

        // Sets the multi-draw button from the current balance each time the screen opens.
        UpdateButtonEnabled();
    }

    /// <summary>
    /// An empty override, so the base Move body does not run for this screen.
    /// </summary>
    public override void Move()
    {
    }

    //ガチャ開始
    protected override void GoRun(int numRandom)
    {
        //クリスタル使用計算
        _useCristal = GameConst.CRISTAL_GACHA_COST * numRandom;

        //もしもクリスタルが足りなかったら
        if (SaveLoad.MaterialData.GetCristal() < _useCristal)
        {
            // With too few crystals for numRandom draws, this shows the crystal dialog and returns
            // before anything is spent; for example, 3 draws need 3 × CRISTAL_GACHA_COST.
            DialogManager.GetInstance().CreateCrystalOkNoDialog();
            return;
        }

        base.GoRun(numRandom);

        // Refreshes the multi-draw button and labels for the balance after the run.
        UpdateButtonEnabled();

        //扭蛋数加算
        SaveLoad.MySystemData.AddCristalGachaNum(GachaNum);
    }

    /// <summary>
    /// クリスタル消費
    /// </summary>
    protected override void DelMaterial()
    {
        SaveLoad.MaterialData.AddCristal(-_useCristal);
    }

    protected override int GetMaxGachaNum()
    {
        // Affordable draws, rounded down and capped at MAX_CRISTAL_GACHA; a balance worth 2.5
        // draws allows 2.
        int num = (int)SaveLoad.MaterialData.GetCristal() / GameConst.CRISTAL_GACHA_COST;

        if (num >= GameConst.MAX_CRISTAL_GACHA)
        {
            num = GameConst.MAX_CRISTAL_GACHA;
        }

        return num;
    }

    protected override float GetBaseEffectYPoint()
    {
        return 120;
    }


    private void UpdateButtonEnabled()
    {
        //オーブが2以上なら
        if (GetMaxGachaNum() >= 2)
        {
            // The multi-draw button is enabled only when at least two draws are affordable;
            // otherwise it is greyed to half brightness and its labels show dashes.
            RunButton.enabled = true;
            RunButton.GetComponent<UISprite>().color = new Color(1, 1, 1);
            RunGachaNumLabel.text = "扭蛋" + GetMaxGachaNum() + "次";
            RunGachaCristalLabel.text = (GetMaxGachaNum() * GameConst.CRISTAL_GACHA_COST) + "个";
        }
        else
        {
            RunButton.enabled = false;
            RunButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            RunGachaNumLabel.text = "扭蛋-次";
            RunGachaCristalLabel.text = "-个";
        }
    }

    //閉じた時の動き
    protected override void ResultCloseAction()
    {
        base.ResultCloseAction();

        // Runs only once 10 or more draws are counted since the last reset.
        if (SaveLoad.MySystemData.GetCristalGachaNum() >= 10)
        {
            // textPer is total draws / 10, capped at 5; integer Range(0, textPer) returns 0 with
            // chance 1 in textPer, so 30 total draws give 1 in 3.
            int textPer = SaveLoad.MySystemData.GetCristalGachaAllNum() / 10;
            if (textPer >= 5)
            {
                textPer = 5;
            }
            if (UnityEngine.Random.Range(0, textPer) == 0)
            {
                var reviewDialog = DialogManager.GetInstance().createDialog(null, "宝珠赠品！", "哦！扭蛋的结果怎么样了？\n不过不管结果好不好\n你都还想继续扭蛋吧？\n如果现在发表评价的话可以获得\n[ff0000]宝珠100个[-]哦！\n至于评价给几颗星・・・・\n你懂的吧？", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.M);
                reviewDialog.OnYes += () =>
                {
                    Library.openReview();

                    // Grants GameConst.REVIEW_CRISTAL crystals, shows them as an item and saves at
                    // once.
                    SaveLoad.MaterialData.AddCristal(GameConst.REVIEW_CRISTAL);

                    ItemManager.getInstance().createItem(Vector3.zero, GameConst.REVIEW_CRISTAL, ItemMove.ITEM_TYPE.CRISTAL, false);
                    SaveLoad.SaveAll();
                    DialogManager.GetInstance().createDialog(null, "感谢评价！", "一定给了我们很高的评价吧？\n真是个好人啊！谢谢啦！\n用这些宝珠去拿到一些好的道具\n把德拉莫斯那家伙给打败吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    reviewDialog.close();
                };
                reviewDialog.OnNo += () =>
                {
                    reviewDialog.close();
                };
                reviewDialog.OnClose += () =>
                {
                    // The counter resets when the dialog closes, whichever button closed it.
                    SaveLoad.MySystemData.InitCristalGachaNum();
                    SaveLoad.SaveAll();
                };
            }
            else
            {
                // Without the dialog the counter resets at once, so the next check waits for
                // another 10 draws.
                SaveLoad.MySystemData.InitCristalGachaNum();
                SaveLoad.SaveAll();

            }
        }
    }
}
