/*
 * Builds and keeps up the grid of five skill-book buttons for UI_SkillLearning. The constructor
 * clones the template into the window, labels each button with its book name and stores its index
 * in the button's name. A click parses that index, hides the grid, passes the index to the owner
 * and opens character selection. UpdateKeyWindow refreshes every count label and enables or greys
 * each button from the saved stock.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_SkillLearningLevelSelect {

    //スキルブック名のラベル群
    private List<ViewLabels> _keyWindowList;

    //スキルブック選択のウインドウ
    private GameObject _keyWindow;

    private UI_SkillLearning _ui_SkillLearning;

    //選んだスキルブックのインデックス
    private int _selectKeyIndex;

    public UI_SkillLearningLevelSelect(UI_SkillLearning skillLearning, ViewLabels keyButtonOriginal, GameObject window)
    {
        _ui_SkillLearning = skillLearning;

        /////////
        // スキルブック選択のラベルとボタン設定
        /////////
        _keyWindow = window;
        _keyWindowList = new List<ViewLabels>();

        //スキルを作る
        for (int i = 0; i < 5; i++)
        {
            /////ーーーーーーーーーーーーーーーーーーーーーーーーー
            //スキルの追加
            /////ーーーーーーーーーーーーーーーーーーーーーーーーー
            ViewLabels view = GameObject.Instantiate(keyButtonOriginal);
            view.transform.parent = _keyWindow.transform;
            // Three per row, 240 apart: index 0 sits at (-240, 140), index 2 at (240, 140), index
            // 3 at (-240, -100) and index 4 at (0, -100).
            view.transform.localPosition = new Vector3(-240 + 240 * (i % 3), 140 - ((i/3) * 240), 0);
            view.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _keyWindowList.Add(view);

            //ボタンの名前をびっしり
            view.labels[0].text = TreasureBoxDataBase.SKILL_BOCK_NAMES[i];
            UIButton addKeyButton = view.buttons[0];
            // The name carries the index; each iteration declares its own addKeyButton, so every
            // handler parses its own button.
            addKeyButton.name = i + string.Empty;
            addKeyButton.onClick.Clear();
            addKeyButton.onClick.Add(new EventDelegate(() =>
            {
                // ---- 音-----
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);

                _selectKeyIndex = int.Parse(addKeyButton.name);

                OffKeySelect();
                _ui_SkillLearning.SetKeyIndex(_selectKeyIndex);
                _ui_SkillLearning.OpenCharaSelect();
            }));
            //スキルは数が0の場合使用不可を表示
            view.objs[0].gameObject.SetActive(false);
        }

        //コピー元を非表示させておく
        keyButtonOriginal.gameObject.SetActive(false);

        UpdateKeyWindow();
    }

    /// <summary>
    /// スキルブック選択用のキーウインドウの状態に変更
    /// </summary>
    public void OnKeySelect()
    {
        _keyWindow.gameObject.SetActive(true);
 
        _ui_SkillLearning.SetTitleLabel("要使用哪本技能书？");
    }

    /// <summary>
    /// ボタンで選んだインデックスを取得
    /// </summary>
    /// <returns></returns>
    public int GetSelectKeyIndex()
    {
        return _selectKeyIndex;
    }

    /// <summary>
    /// キーウインドウを非表示化
    /// </summary>
    private void OffKeySelect()
    {
        _keyWindow.gameObject.SetActive(false);
    }

    /// <summary>
    /// キーの数に対する表示と使用可不可の処理
    /// </summary>
    public void UpdateKeyWindow()
    {

        // ウインドウ毎に繰り返し
        for (int i = 0; i < _keyWindowList.Count; ++i)
        {
            ViewLabels viewLabel = _keyWindowList[i];

            // A button's position in the list equals its book kind, since buttons were added in
            // index order.
            int skillBockNum = (int)SaveLoad.MaterialData.GetSkillBock(i);

            viewLabel.labels[1].text = skillBockNum + "个";

            UISprite buttonSprite = viewLabel.buttons[0].GetComponent<UISprite>();
            //1以上の場合
            if (skillBockNum >= 1)
            {
                viewLabel.objs[0].gameObject.SetActive(true);
                viewLabel.buttons[0].enabled = true;

                buttonSprite.color = new Color(1.0f, 1.0f, 1.0f);
            }
            else//0以下の場合
            {
                viewLabel.objs[0].gameObject.SetActive(false);
                viewLabel.buttons[0].enabled = false;

                buttonSprite.color = new Color(0.6f, 0.6f, 0.6f);
            }
        }
    }
}
