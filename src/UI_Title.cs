/*
 * Runs the title screen. Start loads save data, starts the fade and requests a banner ad. Update
 * then waits for a touch and starts the fade. Once more than one second has passed, it hides ads
 * and loads the opening scene when story progress is 0, otherwise the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Title :MonoBehaviour {

    // ---- シーン制御 -----
    int scene;
    const int FIRST_SCENE = 0;      //タイトル画面
    const int PARTY_SELECT_SCENE = 1;//パーティ設定画面
    const int FADE_SCENE = 2;       //フェードスタート
    float timer;//タイマー

    AdMobManager _adMobManager;
	// Use this for initialization
	void Start () {
        // ---- セーブデータ ----
        SaveLoad.InitializeAuto();
        //FadeIn
        FadeMove.main.OutFade();

        _adMobManager = new AdMobManager();
        _adMobManager.RequestBanner();
	}
	
	// Update is called once per frame
	void Update () {

        switch (scene)
        {
            //ーーー初期タッチ待ち
            case FIRST_SCENE:

                //タッチしたら
                if (Library.IsTouchDown())
                {
                    FadeMove.main.StartFade();
                    scene = FADE_SCENE;
                    // Restarts the timer so the one-second wait counts from the touch.
                    timer = 0;
                }
                break;
            //ーーーフェードシーン
            case FADE_SCENE:
                timer += Time.deltaTime;
                //ゲームに移行
                if (timer > 1.0f)
                {
                    int storyProgress = SaveLoad.GetStoryProgress();
                    _adMobManager.HideAds();
                    if(storyProgress == 0)
                    {
                        SceneManager.LoadScene("opening");
                    }else{
                        SceneManager.LoadScene("game");
                    }
                }
                break;
        }
	}
}
