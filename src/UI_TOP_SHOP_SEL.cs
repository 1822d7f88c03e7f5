/*
 * Runs the crystal shop: a commentary character with rotating lines, a close button and a list of
 * purchase buttons backed by a StoreManager. A tap records the selected index, opens a wait dialog
 * and asks the store to buy the product at that index. The store then calls OnSuccess or
 * OnFailure, which grant crystals or report the failure, close the wait dialog and refresh the
 * first-purchase markers. The selected index is a field read back by those callbacks, so it
 * reflects the last tap when the callback runs.
 */
using UnityEngine;

public class UI_TOP_SHOP_SEL : UIBase
{
    enum SELECT_PART_JOB{MOVIE};
    public static UI_TOP_SHOP_SEL main;

    //================================================================
    // UI
    [SerializeField] private UIButton CloseButton;

    // 最初に購入した場合
    [SerializeField] private System.Collections.Generic.List<GameObject> firstBonusObjectList;

    CommentaryWindow commentaryWindow;

    //================================================================
    // 課金関連
    [SerializeField] private System.Collections.Generic.List<UIButton> CristalButtonList;

    // 算出式
    public int[] obuBasicGetList = { 100, 300, 1000, 3300 };
    public int[] obuAddGetList = { 0, 60, 333, 1650 };

    // ボタン押した時にsuccessかfailで同じ処理を行いたいので
    StoreManager _storeManager;
    // クリスタ購入の選択状態
    SELECT_PART_JOB selectPartJob;

    // 購入確認中のダイアログ
    DialogBase _waitDialog;

    // buttonのnameに入っている数値を保持
    int _selectIndex;


    public override void OnStart(UIManager manager)
    {

        base.OnStart(manager);

        //コメンタリーウィンドウの生成
        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);

        //コメンタリーウィンドウにテキストを設定する
        commentaryWindow.SettingCommentary("宝珠商店", "你好你好！嘿嘿嘿嘿！欢迎光临！是要购买宝珠吧？这里可以使用现金购买宝珠");

        //初期状態のキャラアニメーションを設定
        commentaryWindow.SettingCharaAnime("Home_Shop");

        // Title and text arrays are paired by index and hold 8 entries each; both the touch and
        // the timer events pick one pair at random.
        string[] randomText = {
            "贤王大人真的是聪明绝顶啊！托他的福，我们也有得赚了",
            "（故意放出能让怪物变强的秘药，以此逼勇者们来买我们的东西。这些勇者真是笨得无可救药，哇哈哈哈哈）",
            "托魔王骚动的福，我们赚得盆满钵满，嘿嘿嘿嘿。哦哦！客人，你在啊？我只是在自言自语而已！嘻嘻嘻",
            "只要有宝珠就能重置所有任务的Lv！感觉打不赢的时候就试试吧",
            "宝珠是可以引发各种奇迹的幻之石！这么好的东西你怎能不买，嘿嘿嘿嘿",
            "你观看视频，我送你宝珠！各取所需，双赢，岂不美哉",
            "完成尚未通关过的Lv的任务可获得宝珠。不过我倒是觉得用现金解决会比较快",
            "告诉你一个秘密，给城里的士兵宝珠的话，据说他就会让你打开宝箱。士兵也是人嘛！"
        };
        string[] randomTitle = {
            "对国王的尊敬",
            "奸商",
            "奸商2",
            "使用宝珠重置任务Lv",
            "宝珠宣传",
            "看视频得宝珠",
            "初次通关任务获得宝珠",
            "城堡扭蛋的推荐"
        };
        commentaryWindow.OnTouchEvent += () => {

            // The integer Random.Range excludes its upper bound, so the index stays within 0 to
            // Length - 1 for both arrays.
            int index = Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[index], randomText[index]);
        };
        commentaryWindow.OnTimeEvent += () =>
        {

            int index = Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[index], randomText[index]);
        };

        main = this;
        type = UIEnum.UI_TYPE.UI_TOP_SHOP_SEL;

        // close
        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            // Shop
            // 閉じる
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            Close();
        }));

        // 課金まわり
        for (int i = 0; i < CristalButtonList.Count; i++)
        {
            // Declared inside the loop, so each handler captures its own button, and the index is
            // read back from that button's name.
            UIButton lookupButton = CristalButtonList[i];
            // 購入ボタンにindexを付加
            lookupButton.name = (i).ToString();

            lookupButton.onClick.Clear();
            lookupButton.onClick.Add(new EventDelegate(() =>
            {
                // Stored in a field so the store callbacks, which receive only an id, know which
                // pack's amounts to grant.
                _selectIndex = int.Parse(lookupButton.name);

                // 多重防止
                if (_waitDialog == null)
                {
                    // wait
                    _waitDialog = DialogManager.GetInstance().createDialog(this.gameObject, "购买中", "请稍等一下", DialogBase.DIALOG_TYPE.NO_BUTTON, DialogBase.SCREEN_SIZE.S);
                }
                // The purchase request is sent even when a wait dialog already exists, and the
                // store product is chosen by the same index as the amounts.
                _storeManager.BuyCristal(StoreManager.Cristal_ID_NUM[int.Parse(lookupButton.name)]);
            }));
        }
        // Created after the buttons are wired; this works because the handlers read _storeManager
        // only when tapped.
        _storeManager = new StoreManager();
        _storeManager.InitializePurchasing();
        _storeManager.OnSuccess = (string id) => {
            int basicGet = obuBasicGetList[_selectIndex];
            int addGet = obuAddGetList[_selectIndex];
            int totalGet = basicGet + addGet;

            // 初回2倍付与
            bool isBonus = false;
            // The first purchase of each pack doubles the total, so 1333 becomes 2666, and that
            // pack is marked so later purchases get the normal amount.
            if (SaveLoad.MySystemData.IsObuFirstBonuse(_selectIndex))
            {
                totalGet *= 2;

                SaveLoad.MySystemData.SetObuFirstBonus(_selectIndex);
                isBonus = true;
            }

            // The same total is added to the crystal balance and to the paid-crystal tally, passed
            // to ItemManager as crystal items at the origin, and saved at once.
            SaveLoad.MaterialData.AddCristal(totalGet);
            SaveLoad.MySystemData.AddKakinCristal(totalGet);
            ItemManager.getInstance().createItem(Vector3.zero, totalGet, ItemMove.ITEM_TYPE.CRISTAL);
            SaveLoad.SaveAll();

            // The message lists the base and bonus amounts before doubling and notes the doubling
            // separately.
            string msg = "宝珠" + basicGet + "个购买！（含有" + addGet + "个赠品)";
            if (isBonus)
            {
                msg += "(初次2倍)";
            }
            msg += "\n嘿嘿嘿，感谢惠顾！";

            // 通知
            //メッセージ
            DialogManager.GetInstance().createDialog(null, "宝珠购买成功", msg, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);

            // Both outcomes close the wait dialog and refresh the markers, so the next purchase
            // opens a fresh wait dialog.
            WaitDialogClose();
            UpdateFirstBonusObject();
        };
        _storeManager.OnFailure = () => {

            // 通知
            //メッセージ
            DialogManager.GetInstance().createDialog(null, "宝珠购买失败", "貌似购买失败了！快确认一下联网是否正常吧！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            WaitDialogClose();
            UpdateFirstBonusObject();
        };
    }
    
    //================================================================
    private void WaitDialogClose()
    {
        // Clearing the field after closing lets the next tap create a new wait dialog.
        if(_waitDialog != null)
        {
            // 念のため
            _waitDialog.close();
            _waitDialog = null;
        }
    }
    //================================================================
    public override void OpenMove()
    {
        base.OpenMove();

        UpdateFirstBonusObject();
    }
    //================================================================
    // UIボタンのenableとカラーを一通りやってくれる
    void ButtonEnabledChange(UIButton button, bool flag)
    {
        // Disabling also greys the sprite to half brightness so the button looks inactive;
        // enabling restores full white.
        if (flag)
        {
            button.enabled = true;
            button.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            button.enabled = false;
            button.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }
    //================================================================
    void UpdateFirstBonusObject()
    {
        // 初回2倍処理によって今まで見せていた初回2倍表記を消す
        for(int i = 0; i < firstBonusObjectList.Count; ++i)
        {
            // Marker i is shown while pack i still qualifies for the first-purchase doubling, so
            // the list order must match the button order.
            firstBonusObjectList[i].gameObject.SetActive(SaveLoad.MySystemData.IsObuFirstBonuse(i));
        }
    }
    //================================================================
}
