/*
 * Shows the items gained from a result screen as a row of icon slots, with a name and detail panel
 * for the selected item. OnStart clones a hidden template icon into GetMaxItem slots once.
 * OpenMove then reads the result list from the UI manager, fills or hides each slot, wires its tap
 * handler and selects the first entry. UpdateDetail is shared by the open path and the tap
 * handlers and moves the highlight and text to nowIndex, so itemList must be loaded before it
 * runs.
 */
using UnityEngine;

public class UI_ItemResult : UIBase
{
    // Instance
    public static UI_ItemResult main;

    //================================================================
    [SerializeField] private GameObject mainObj;
    /// <summary>
    /// Template icon that is deactivated in OnStart; only its clones are shown.
    /// </summary>
    [SerializeField] private ViewLabels OriginalItemIcon;

    // UI
    [SerializeField] private GameObject           ItemResultWindow;
    [SerializeField] private UILabel              nameLabel;
    [SerializeField] private UILabel              detailLabel;
    [SerializeField] private UIButton             closeButton;

    [SerializeField] private GameObject DetailScroll;
    [SerializeField] private UILabel    DetailMsg;

    // data
    protected System.Collections.Generic.List<ViewLabels> ItemIcons;

    // ステータス
    System.Collections.Generic.List<StockItemResult.ItemResultBase> itemList;
    /// <summary>
    /// Index into both itemList and ItemIcons of the selected entry; it is reset to 0 on every
    /// open.
    /// </summary>
    int nowIndex;
    //================================================================
    public override void OnStart(UIManager manager)
    {
        main = this;
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_ITEM_RESULT;

        closeButton.onClick.Clear();
        closeButton.onClick.Add(new EventDelegate(() =>
        {
            Close();
        }));

        ItemIcons = new System.Collections.Generic.List<ViewLabels>();        
        OriginalItemIcon.gameObject.SetActive(false);

        // GetMaxItem is virtual, so a subclass override sets the slot count here even though this
        // runs in the base OnStart. With the default of 3, slots sit at x = -210, 0 and 210.
        for (int i = 0; i < GetMaxItem(); ++i)
        {
            // The template is deactivated before cloning, so each copy starts inactive until
            // OpenMove shows it.
            var obj = Instantiate(OriginalItemIcon);
            obj.transform.parent = ItemResultWindow.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(-210 + 210 * i, (0), 0);
            ItemIcons.Add(obj);
        }
    }
    //================================================================
    public override void OpenMove()
    {
        // 最初のアイコンを選択
        nowIndex = 0;

        // Starting from zero scale lets the 0.5 second elastic iTween grow the window to full size
        // with an overshoot.
        mainObj.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(mainObj, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic));

        // 効果音再生
        SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations);

        // アイテム取得
        itemList = uiManager.GetItemResultData();

        // ドロップアイテムのステータスが他のアイテムと差異があるときは表示
        if (MakeSpecialItemParameterWindow.IsDifferenceSpecialItem() == true)
        {
            // The extra detail panel is shown only when the special item comparison reports a
            // difference; its message comes from the same helper class.
            DetailScroll.gameObject.SetActive(true);
            DetailMsg.text = MakeSpecialItemParameterWindow.MakeDifferenceItemPowerUpMsg();
        }
        else
        {
            DetailScroll.gameObject.SetActive(false);
        }

        // ガチャの結果を反映
        for (int i = 0; i < GetMaxItem(); ++i)
        {
            ViewLabels        itemIcon = ItemIcons[i];

            // Slots beyond the number of results are hidden. For example, two results in the
            // three-slot layout leave slot 2 inactive.
            if (itemList.Count > i)
            {
                StockItemResult.ItemResultBase data = itemList[i];

                var itemBase = GameManager.getInstance().specialItemDataBase.GetItemData(data.itemId);

                itemIcon.gameObject.SetActive(true);

                // スプライト変更
                itemIcon.sprites[0].spriteName = data.charaIconName; 

                // Gold and crystal show their amount and hide the second label; skill, key and
                // special items show a star rank instead. Any other kind leaves both labels as
                // they were after the previous fill.
                switch (data.kind)
                {
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_GOLD:
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_CRISTAL:
                        itemIcon.labels[0].text = data.itemVal.ToString();
                        itemIcon.labels[1].gameObject.SetActive(false);
                        break;

                    case TreasureBoxDataBase.ITEM_KIND.ITEM_SKILL:
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_KEY:
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL:
                        int rank = 0;
                        // Only special items take their rank from the item database; for skill and
                        // key items the item id itself is used as the rank.
                        if (data.kind == TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL)
                        {
                            rank = itemBase.Rank;
                        }
                        else
                        {
                            rank = data.itemId;
                        }

                        var rankStr = SpecialItemBase.MakeRankColor(rank);
                        // Rank is zero-based, so rank 0 shows one star and rank 4 shows five,
                        // after the colour prefix returned by MakeRankColor.
                        rankStr += "★" + (rank + 1);

                        itemIcon.labels[0].text = rankStr;

                        // The second label marks a new drop. A new drop of rank 4 or higher, which
                        // is five stars and up, also vibrates the device.
                        if(data.isNewDrop == true)
                        {
                            itemIcon.labels[1].gameObject.SetActive(true);
                            if (rank >= 4)
                            {
                                Handheld.Vibrate();
                            }
                        }
                        else
                        {
                            itemIcon.labels[1].gameObject.SetActive(false);
                        }

                        break;
                }

                // タップ時処理
                var button = itemIcon.buttons[0];
                // Every closure made in a for loop shares the loop variable i, so the slot index
                // is stored in the button name and parsed back on tap.
                button.name = (i).ToString();
                button.onClick.Clear();
                button.onClick.Add(new EventDelegate(() =>
                {
                    nowIndex = int.Parse(button.name);

                    // 効果音再生
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

                    UpdateDetail();
                }));
            }
            else
            {
                itemIcon.gameObject.SetActive(false);
            }
        }        

        // 現在選択しているアイテムの説明を表示
        UpdateDetail();

        base.OpenMove();
    }
    //================================================================
    void UpdateDetail()
    {
        // Only the selected slot's first extra object is turned on, acting as the selection mark;
        // it is cleared on every other slot.
        for (int i = 0; i < GetMaxItem(); ++i)
        {
            bool flag = false;
            if(nowIndex == i)
            {
                flag = true;
            }

            ItemIcons[i].objs[0].gameObject.SetActive(flag);
        }
        
        // Reads itemList at nowIndex, so the list must hold at least nowIndex + 1 entries when
        // this runs; the open path calls it with index 0.
        nameLabel.text   = itemList[nowIndex].nameMsg;
        detailLabel.text = itemList[nowIndex].detailMsg;
    }
    //================================================================
    public override void Close()
    {
        base.Close();
    }
    //================================================================
    protected virtual int GetMaxItem()
    {
        // Default slot count. It sizes the cloned icon pool and bounds both the fill loop and the
        // highlight loop, so an override changes all three together.
        return 3;
    }
}
