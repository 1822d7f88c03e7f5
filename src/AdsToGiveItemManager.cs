/*
 * Shows an ad-reward balloon and turns a tap on it into a rewarded video offer. Update hides the
 * balloon whenever SaveLoad reports the movie cannot be shown. While the home UI is open to the
 * outside or a dialog is up, it leaves the balloon as it is. Otherwise it shows the balloon and
 * hit-tests touches. A confirmed Yes starts the ad and subscribes OkMovie to the ads manager's
 * success event; OkMovie then grants the reward, records the show time, opens a thank-you dialog
 * and saves.
 */
using UnityEngine;

public class AdsToGiveItemManager : MonoBehaviour {
    /// <summary>
    /// Balloon toggled by Update every frame; it must be assigned in the inspector, because Update
    /// dereferences it before any other check.
    /// </summary>
    [SerializeField]
    private GameObject HukidashiObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if( SaveLoad.MaterialData.IsMovieShow() == false )
        {
            HukidashiObject.gameObject.SetActive( false );

            return;
        }

        // Returning before the SetActive below means that, while the home UI or a dialog is open,
        // the balloon keeps whatever state it had on the previous frame.
        if( UIManager.getInstance().is_UI_OpenToOutside( UIEnum.UI_TYPE.UI_HOME ) == true ||
            DialogManager.GetInstance().IsOpenDialog() == true )
        {
            return;  
        }

        HukidashiObject.gameObject.SetActive( true );

        //画面をTouchした時だけ判定したい
        if (Library.IsTouchDown())
        {
            Vector3 touchPosition = PlayerManager.GetInstance().getCharaCamera().ScreenToWorldPoint(Library.GetTouchPoint());
            Vector2 objPosition = this.transform.localPosition;
            //タッチ判定の位置を下げる
            objPosition.y += 40;
            float distance = Vector2.Distance(objPosition, touchPosition);
            // The hit radius is 80 around the lifted point. With the object at (0,0) the test
            // centre is (0,40), so a touch at (0,100) is 60 away and opens the dialog, while a
            // touch at (0,130) is 90 away and does nothing.
            if (distance <= 80)
            {
                DialogBase dBase = DialogManager.GetInstance().createDialog(gameObject, "宝珠赠品", "宝珠大赠送！条件是要看完视频广告！所以，你要看吗？", DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                dBase.OnYes = () =>
                {
                    GameManager.getInstance().AdsManagerData.ShowAds();
                    // Removing before adding keeps a single subscription even if Yes is chosen
                    // several times, so one ad success grants one reward.
                    GameManager.getInstance().AdsManagerData.OnAdsOk -= OkMovie;
                    GameManager.getInstance().AdsManagerData.OnAdsOk += OkMovie;
                };

                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            }
        }
	}

    private void OkMovie()
    {
        // OkMovie unsubscribes itself first, so later ad successes raised for other purposes do
        // not reach this reward.
        GameManager.getInstance().AdsManagerData.OnAdsOk -= OkMovie;

        int type = UnityEngine.Random.Range(0, 3);

        type = 1;

        string msg = string.Empty;

        switch (type)
        {
            case 0:
                {
                    SaveLoad.MaterialData.AddCristal(GameConst.MOVIE_CRISTAL);
                    //手に入った宝珠数を表示するObjectを出す。
                    ItemManager.getInstance().createItem(new Vector3(0, 0, 0), GameConst.MOVIE_CRISTAL, ItemMove.ITEM_TYPE.CRISTAL, false);

                    msg = "获得宝珠" + GameConst.MOVIE_CRISTAL + "个了哟！";
                }
                break;
            case 1:
                {
                    SaveLoad.MaterialData.AddCristal(GameConst.MOVIE_CRISTAL);
                    ItemManager.getInstance().createItem(new Vector3(0, 0, 0), GameConst.MOVIE_CRISTAL, ItemMove.ITEM_TYPE.CRISTAL, false);

                    msg = "获得宝珠" + GameConst.MOVIE_CRISTAL + "个了哟！";
                }
                break;
            case 2:
                {
                    long Target = 30000;

                    Target = SaveLoad.MaterialData.CalculationAddGold(Target, 100, false);

                    SaveLoad.MaterialData.addGold(Target);

                    ItemManager.getInstance().createItem(new Vector3(0, 0, 0), (int)Target, ItemMove.ITEM_TYPE.GOLD, false);

                    msg = "获得金钱" + Target + "G了哦！";
                }
                break;
        }

        SaveLoad.MaterialData.SetMovieShowTime();

        DialogManager.GetInstance().createDialog(gameObject, "谢谢啦！", msg, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);

        SaveLoad.SaveAll();
    }
}
