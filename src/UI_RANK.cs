/*
 * Runs the ranking screen, which lists either the ranks around the player or the top ranks, shows
 * the player's own panel, and hands out a daily crystal reward by rank tier. OnStart builds a
 * fixed pool of row copies and hooks up the buttons. OpenMove and the tab buttons call
 * RankerUpdate, which refills the rows and recomputes _presentCristal, and Move shows that amount
 * or a wait message each frame. Claiming the reward grants the crystals, then offers an SNS dialog
 * whose Twitter and Facebook choices grant the same amount again before the tutorial check.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_RANK : UIBase {

	public static UI_RANK main;

    public enum RANK_KIND
    {
        AROUND_RANK,
        TOP_RANK
    }

    [SerializeField]
    UIButton TurnButton;
    [SerializeField]
    UIButton RankingPresentButton;
    [SerializeField]
    UILabel RankingPresentLabel;
    [SerializeField]
    UIButton AroundRankingButton;
    [SerializeField]
    UIButton TopRankingButton;
    [SerializeField]
    GameObject PresentCristalIcon;
    [SerializeField]
    UIRankMyData UIRankMyDataObject;

    [SerializeField]
    UIScrollView RankerScrollObject;
    [SerializeField]
    UIRankMyData UIRankersObjectOriginal;
    List<UIRankMyData> UIRankersObjectList;

    UISprite RankingButtonSprite;

    [SerializeField]
    UILabel MyRankLabel;

    [SerializeField]
    PresentSnsButton SnsObject;

    RankingPresentCalculation _rankingPresentCalculation;

    int _presentCristal;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

		// main lets UIRankMyData redraw the list after a name change.
		main = this;

        this.type = UIEnum.UI_TYPE.UI_RANK;

        _rankingPresentCalculation = new RankingPresentCalculation();
        

        TurnButton.onClick.Clear();
        TurnButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            Close();
        }));

		RankingPresentButton.onClick.Clear();
		RankingPresentButton.onClick.Add(new EventDelegate(delegate
		{
			// This text repeats the tier table from RankingPresentCalculation, so the two must
			// change together.
			string text = "根据勇者殿下的联网排名\n每天可获取一次相应的宝珠赠品！\n排名顺序是按分数（对敌人造成的伤害）\n来决定的。\n\n[ff1111]第1名30个\u00A0上位1%26个\u00A0上位5%24个\u00A0上位10%22个\n\n[1111ff]上位20%20个\u00A0上位30%18个\u00A0上位50%16个\u00A0\n\n[11ffff]上位60%14个\u00A0上位80%12个\u00A0这以下是10个\n\n";

            string rankingMsg = string.Empty;
            // The tier is computed again here so the message and amount match the currently stored
            // rank.
            _rankingPresentCalculation.Calculation(out _presentCristal, out rankingMsg);

			text += "[000000]现在是" + rankingMsg + "[-]。\n要接受今天的赠品吗？";
			DialogBase dialog = DialogManager.GetInstance().createDialog(gameObject, "排名报酬", text, 
				DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.L);
			
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);        
			
			dialog.OnYes += () =>
			{
                // The reward timer is set and the crystals are granted and saved before the SNS
                // dialog appears, so closing that dialog still keeps the base reward.
                SaveLoad.MaterialData.SettingRankingPresentTimer();

                PresentCristal();

                DialogBase dialogSNS = DialogManager.GetInstance().createDialog(gameObject, "利用SNS获取2倍！", "利用SNS推广可获得更多宝珠！\n用Twitter或Facebook推荐给好友吧！",
                    DialogBase.DIALOG_TYPE.NO_BUTTON, DialogBase.SCREEN_SIZE.S);

                // Each claim makes a fresh copy of the hidden SnsObject template, activates it,
                // hands it to the dialog and places it 150 units up.
                PresentSnsButton snsButton = Instantiate(SnsObject);
                snsButton.gameObject.SetActive(true);
                dialogSNS.setObjct(snsButton.gameObject);
                snsButton.transform.localPosition = new Vector3(0, 150, 0);

                snsButton.OnTwitter += () =>
                {
                    dialogSNS.close();
                    Library.OpenTwitter(SaveLoad.MySystemData.getRanking(), PlayerManager.GetInstance().GetPlayer(0).charakind);
                    PresentCristal();
                    Tutorial();
                };
                snsButton.OnFaceBook += () =>
                {
                    dialogSNS.close();
                    Library.FacebockForWebPlayer();
                    PresentCristal();
                    Tutorial();
                };
                // Closing the SNS dialog gives no extra crystals but still runs the tutorial
                // check.
                snsButton.OnClose += () =>
                {
                    dialogSNS.close();
                    Tutorial();
                };
			};
		}));

        RankingButtonSprite = RankingPresentButton.GetComponent<UISprite>();

        AroundRankingButton.onClick.Clear();
        AroundRankingButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            _rankKind = RANK_KIND.AROUND_RANK;
            RankerUpdate();
        }));

        TopRankingButton.onClick.Clear();
        TopRankingButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            _rankKind = RANK_KIND.TOP_RANK;
            RankerUpdate();
        }));

        UIRankersObjectList = new List<UIRankMyData>();
        for (int i = 0; i < GameConst.MAX_RANKING_NUM; i++)
        {
            // MAX_RANKING_NUM rows are built once, each 200 units below the last inside the scroll
            // view, and RankerUpdate reuses them; the template is hidden afterwards.
            UIRankMyData ranker = Instantiate(UIRankersObjectOriginal);
            ranker.transform.parent = RankerScrollObject.transform;
            ranker.transform.localPosition = new Vector3(UIRankersObjectOriginal.transform.localPosition.x, i * -200, 0);
            ranker.transform.localScale = new Vector3(1, 1, 1);
            ranker.gameObject.SetActive(true);
            UIRankersObjectList.Add(ranker);
        }        

        UIRankersObjectOriginal.gameObject.SetActive(false);
        RankerScrollObject.ResetPosition();

        SnsObject.gameObject.SetActive(false);
    }

    void Tutorial()
    {
        // Only the RANK_PRESENT tutorial step advances, moving to STEP_BOSS_INIT with a dialog and
        // a help refresh; any other step does nothing.
        if (SaveLoad.GetTutorialHelp() == (int)SaveLoad.TUTORIAL_KIND.RANK_PRESENT)
        {
            SaveLoad.SetTutorialFirstHelp((int)SaveLoad.TUTORIAL_KIND.STEP_BOSS_INIT);

            DialogManager.GetInstance().createDialog(null, "VS大王史莱姆", "差不多当勇者也当习惯了吧？\n老是打些杂鱼也没什么好骄傲的！\n去打倒BOSS吧！\n死了我会帮你收尸的！\n选择[ff0000]BOSS任务[-]吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            UI_HOME.main.UpdateHelp();
        }
    }

    void PresentCristal()
    {
        // Adds _presentCristal, spawns a crystal item visual of that amount and saves. It is
        // called once per claim and once more per SNS choice.
        SaveLoad.MaterialData.AddCristal(_presentCristal);
        ItemManager.getInstance().createItem(Vector3.zero, _presentCristal, ItemMove.ITEM_TYPE.CRISTAL, false);
        SaveLoad.SaveAll();
    }

    public override void Move()
    {
        base.Move();        

        // The label uses _presentCristal from the latest RankerUpdate.
        if (SaveLoad.MaterialData.IsRankingPresent())
        {
            PresentCristalIcon.gameObject.SetActive(true);
            RankingPresentButton.enabled = true;
            RankingButtonSprite.color = new Color(1, 1, 1);
            RankingPresentLabel.text = "报酬 " + _presentCristal + "个";
        }
        else
        {
            PresentCristalIcon.gameObject.SetActive(false);
            RankingPresentButton.enabled = false;
            RankingPresentLabel.text = "等到明天吧!";
            RankingButtonSprite.color = new Color(0.2f, 0.2f, 0.2f);
        }
    }

    public override void OpenMove()
    {
        base.OpenMove();

        UIRankMyDataObject.UpdateMyData();
        MyRankLabel.text = "我的排名\n" + SaveLoad.MySystemData.getRanking() + "位";
        RankerUpdate();
    }

    /// <summary>
    /// Defaults to AROUND_RANK, the enum's first value, until a tab is pressed.
    /// </summary>
    RANK_KIND _rankKind;

    public void RankerUpdate()
    {
        SaveLoad_Ranking.RankingData[] rankerArray = null;
        if (_rankKind == RANK_KIND.AROUND_RANK)
        {
            rankerArray = SaveLoad.RankingData.GetAroundRanking();
        }
        else if (_rankKind == RANK_KIND.TOP_RANK)
        {
            rankerArray = SaveLoad.RankingData.GetTopRanking();
        }
            

        #region 順位更新表示
        // All rows are hidden first, so rows beyond the returned entries stay hidden.
        foreach (UIRankMyData rankObj in UIRankersObjectList)
        {
            rankObj.gameObject.SetActive(false);
        }

        for (int i = 0; i < rankerArray.Length; i++)
        {
            // A failure in one entry, such as more entries than rows or a short party list, is
            // logged with its index. That row then stays hidden while the loop goes on.
            try
            {
                UIRankersObjectList[i].UpdateData(
                                                                   rankerArray[i].Rank + ":" + rankerArray[i].Name,
                                                                   "スコア:" + rankerArray[i].Score,
                                                                   "戦闘力:" + rankerArray[i].BattlePower,
                                                                   SaveLoad_Ranking.ConvertRankingPartyTextToIdList(rankerArray[i].Party));
                // The row whose rank equals the stored player rank is highlighted.
                UIRankersObjectList[i].ChangeMyRankColor((SaveLoad.MySystemData.getRanking() == rankerArray[i].Rank) ? true : false);
                UIRankersObjectList[i].gameObject.SetActive(true);
            }catch
            {
                Debug.LogError("RankerUpdate Error i " + i);
            }
        }
        #endregion

        string rankingMsg = string.Empty;
        // Recomputing here keeps the reward amount shown by Move in step with the rank stored at
        // the last update.
        _rankingPresentCalculation.Calculation(out _presentCristal, out rankingMsg);
    }
    
}
