/*
 * Turns the HelpCommentarMove character on or off depending on tutorial progress, the current
 * scene, or whether other UIs are open. Each method sets the active state directly, so whichever
 * runs last decides visibility. Only UpdateTutorial also asks the character to refresh.
 */
using UnityEngine;

/// <summary>
/// なにかボタンを押したくなる系キャラクター
/// </summary>
public class HelpCommentManager : MonoBehaviour
{
    // チュートリアル
    [SerializeField]
    private HelpCommentarMove HelpComment;

    //-------------------------------------------
    // 初期設定
    //-------------------------------------------
    public void FirstSetting()
    {
        HelpComment.gameObject.SetActive(false);
    }

    /// <summary>
    /// チュートリアルに関しての更新
    /// </summary>
    public void UpdateTutorial()
    {
        // スライムが出る場所に来たら解説始める
        if (SaveLoad.MySystemData.GetTutorialSlime() == 1)// tutorial
        {
            // 表示して更新する
            HelpComment.gameObject.SetActive(true);
            // A tutorial value of 1 shows and refreshes the character; any other value hides it.
            HelpComment.UpdateComment();
        }
        else
        {
            HelpComment.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 何か画面表示状態になった場合は消す
    /// 画面停止扱い
    /// </summary>
    private void CheckHelpCommentView()
    {
        // ホーム以外の場合の検索
        var uis = UIManager.getInstance().GetUIs().FindAll(x => x.type != UIEnum.UI_TYPE.UI_HOME);

        // アクティブで、見えている事
        var result = uis.FindAll(x => x.gameObject.activeSelf);
        // No match means no non-home UI has its own object active. activeSelf ignores parents, so
        // a UI switched on under an inactive parent still counts as open.
        if (result.Count == 0)
        {
            // ホームのみ
            HelpComment.gameObject.SetActive(true);
        }
        else
        {
            // 他のUIが開いらいる場合は非表示
            HelpComment.gameObject.SetActive(false);
        }
    }

    //uiデータを引数にする版
    private void CheckHelpCommentView(UIEnum.UI_TYPE type, UIBase baseui)
    {
        // The parameters are ignored; this form fits a callback taking a type and a UIBase and
        // defers to the parameterless check.
        CheckHelpCommentView();
    }

    // シーンが変わったとき 
    private void SceneChange(GameManager.GAME_SCENE scene)
    {
        // The character is visible only on stage select.
        switch (scene)
        {
            case GameManager.GAME_SCENE.STAGE_SELECT:
                HelpComment.gameObject.SetActive(true);
                break;
            default:
                HelpComment.gameObject.SetActive(false);
                break;
        }
    }
}
