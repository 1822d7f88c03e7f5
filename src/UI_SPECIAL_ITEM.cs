/*
 * Item collection screen: a row of place tabs and a grid of 15 icon slots, cloned once in OnStart
 * from templates that are then destroyed. Choosing a tab stores the place and refills the grid.
 * Each slot shows the item name and level, darkens items not owned, draws a percentage bar and,
 * when clicked, fills the detail label. OpenMove refreshes the grid and the percentages, and
 * copies the saved party list for GetNowPartyList and SetNowPartyList. Closing always opens
 * UI_YADO.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_SPECIAL_ITEM : UIBase {

    public static UI_SPECIAL_ITEM main;

    [SerializeField] UILabel TitleLabel;

    [SerializeField] UIButton CloseButton;

    [SerializeField] UIButton turnButton;

    [SerializeField] private ViewLabels itemKindOriginal;
    [SerializeField] private UIScrollView itemKindScroll;
    List<ViewLabels> itemKindObjList;


    [SerializeField] private ViewLabels itemIconOriginal;
    [SerializeField] private UIScrollView itemIconScroll;
    List<ViewLabels> itemIconObjList;

    [SerializeField] UILabel detailLabel;

    [SerializeField] UIButton ParameterButton;

    List<int> nowPartyList;

    SpecialItemDataBase specialItemDataBase;

    /// <summary>
    /// Starts at enum value 0 until a place tab is clicked.
    /// </summary>
    SpecialItemBase.SPECIAL_ITEM_PLACE _selectItemPlace;
    /// <summary>
    /// Number of grid slots; a place with more items shows only its first 15.
    /// </summary>
    const int MAX_VIEW_ITEM = 15;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        main = this;
        type = UIEnum.UI_TYPE.UI_SPECIAL_ITEM;

        turnButton.onClick.Clear();
        turnButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            // Close also opens UI_YADO, so this path requests it twice.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
            Close();
        }));

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            Close();
        }));

        ParameterButton.onClick.Clear();
        ParameterButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            MakeSpecialItemParameterWindow.MakeSpecialItemParameter();
        }));

        // Must run before the update calls, which index the lists created here.
        CreateSpecialItemIcons();

        UpdateSpecialItemIcons();
        UpdateSpecialItemPlaceIcons();

        detailLabel.text = string.Empty;

    }

    public override void OpenMove()
    {
        base.OpenMove();
        UpdateSpecialItemIcons();
        UpdateSpecialItemPlaceIcons();

        //PT差分記憶用
        nowPartyList = new List<int>();
        foreach (int id in SaveLoad.MySystemData.party_List)
        {
            nowPartyList.Add(id);
        }
    }

    public override void Close()
    {
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
        base.Close();
    }

    public List<int> GetNowPartyList()
    {
        return nowPartyList;
    }

    /// <summary>
    /// The list is null before the first OpenMove, and index must be below its count.
    /// </summary>
    public void SetNowPartyList(int index, int id)
    {
        nowPartyList[index] = id;
    }

    #region アイコン一覧作成関連

    void CreateSpecialItemIcons()
    {
        //所在地一覧作成
        itemKindObjList = new List<ViewLabels>();
        for (int i = 0; i < (int)SpecialItemBase.SPECIAL_ITEM_PLACE.NUM; i++)
        {
            ViewLabels obj = Instantiate(itemKindOriginal);
            obj.transform.parent = itemKindScroll.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Tabs are laid out left to right, 180 units apart.
            obj.transform.localPosition = new Vector3(180 * i, 15, 0);

            obj.labels[0].text = SpecialItemBase.ItemPlaceNameText[i];
            obj.sprites[0].spriteName = SpecialItemBase.ItemPlaceNamePict[i];

            UIButton button = obj.buttons[0];
            // The click handler parses the place index back from the button name, so each button
            // keeps its own index.
            button.name = i.ToString();
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
                int index = int.Parse(button.name);
                _selectItemPlace = (SpecialItemBase.SPECIAL_ITEM_PLACE)index;
                UpdateSpecialItemIcons();
            }));
            itemKindObjList.Add(obj);
        }
        // The template is gone after cloning, so this method can run only once per instance.
        Destroy(itemKindOriginal.gameObject);
        itemKindScroll.ResetPosition();

        //アイコン一覧作成
        itemIconObjList = new List<ViewLabels>();
        for (int i = 0; i < MAX_VIEW_ITEM; i++)
        {
            ViewLabels obj = Instantiate(itemIconOriginal);
            obj.transform.parent = itemIconScroll.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);

            // Three columns and rows 180 apart. Example: i 4 is column 1 and row 1, giving x 0 and
            // y 70.
            obj.transform.localPosition = new Vector3(-180 + 180 * (i % 3), 250 - 180 * (i / 3), 0);
            
            itemIconObjList.Add(obj);
        }
        Destroy(itemIconOriginal.gameObject);
    }


    void UpdateSpecialItemPlaceIcons()
    {
        // The int casts truncate the percentages, so 99.9 shows as 99%.
        TitleLabel.text = "道具一览" + (int)specialItemDataBase.GetAllItemPercent() + "%";
        for (int i = 0; i < (int)SpecialItemBase.SPECIAL_ITEM_PLACE.NUM; i++)
        {
            itemKindObjList[i].labels[0].text = SpecialItemBase.ItemPlaceNameText[i].ToString() + "\n" + (int)specialItemDataBase.GetItemPlacePercent((SpecialItemBase.SPECIAL_ITEM_PLACE)i) + "%";
        }
    }

    void UpdateSpecialItemIcons()
    {
        itemIconScroll.ResetPosition();
        List<SpecialItemBase> _itemDatas = specialItemDataBase.GetItemDataToPlace(_selectItemPlace);

        for (int i = 0; i < itemIconObjList.Count; i++)
        {
            // Slots past the end of this place's item list are hidden.
            if (i >= _itemDatas.Count)
            {
                itemIconObjList[i].gameObject.SetActive(false);
                continue;
            }

            itemIconObjList[i].gameObject.SetActive(true);

            //所持数チェック
            Save_SpecialItemStatus saveItemData = SaveLoad.MySystemData.GetSpecialItemToId(_itemDatas[i].id);
            bool isData = false;
            // An item counts as owned when its saved level is at least 1. The shown level is one
            // less than the saved level, so level 1 shows the bare name and level 3 shows "+2".
            if (saveItemData != null && saveItemData.itemLevel >= 1) { isData = true; }

            int par = 0;
            // The progress percentage is shown even for unowned items if a save record exists.
            if (saveItemData != null) par = saveItemData.itemPar;

            int level = 0;
            if (isData) level = saveItemData.itemLevel - 1;

            //存在してるか
            if (isData) { if (level >= 1) itemIconObjList[i].labels[0].text = _itemDatas[i].name + "+" + level; else itemIconObjList[i].labels[0].text = _itemDatas[i].name; }
            else itemIconObjList[i].labels[0].text = "????";
            itemIconObjList[i].sprites[0].spriteName = _itemDatas[i].itemIcon;

            //色調整
            if (isData) itemIconObjList[i].sprites[0].color = new Color(1, 1, 1);
            else itemIconObjList[i].sprites[0].color = new Color(0.1f, 0.1f, 0.1f);

            itemIconObjList[i].labels[1].text = par.ToString() + "%";
            // The bar is scaled horizontally by par/100; par 40 gives a width of 0.4.
            itemIconObjList[i].sprites[1].transform.localScale = new Vector3(1f * par / 100f, 1f, 1f);

            UIButton button = itemIconObjList[i].buttons[0];
            button.name = i.ToString();
            button.onClick.Clear();
            // Handlers are cleared and re-added on each refresh, so each handler uses the item
            // list of the place currently shown.
            button.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
                int index = int.Parse(button.name);
                Save_SpecialItemStatus saveItemData2 = SaveLoad.MySystemData.GetSpecialItemToId(_itemDatas[index].id);
                // Ownership is re-read from the save at click time.
                if (saveItemData2 == null || saveItemData2.itemLevel == 0)
                {
                    detailLabel.text = "尚未入手的未知的" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "\n" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "只要放在身上就有效果\n在冒险中多多收集吧!";
                }
                else
                {

                    // The "×" marker in the details text is replaced with the item's current
                    // power.
                    detailLabel.text = _itemDatas[index].details.Replace("×", specialItemDataBase.GetSpecialItemPower(_itemDatas[index].id).ToString());
                }
            }));


        }

    }

    #endregion
}
