/*
 * Runs the skill-learning screen, where skill books are spent on characters. OnStart clones the
 * character panel template and builds a tip-giving commentary window. It then creates the
 * book-selection grid and the character-select window, passing this object to both so they can
 * call back. Picking a book stores its index through SetKeyIndex and opens the character window,
 * which reads GetKeyIndex and returns here through OpenKeySelect. isOpenCharaSelectWindow decides
 * whether Close goes back to the book grid or leaves for UI_YADO.
 */
using UnityEngine;

public class UI_SkillLearning : UIBase
{

    public static UI_SkillLearning main;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UIButton CloseButton;

    [SerializeField]
    private GameObject keyWindow;

    [SerializeField]
    private GameObject charaWindowOriginal;

    [SerializeField]
    private GameObject skillLearningObject;
 
    [SerializeField]
    private ViewLabels keyButtonOriginal;

    [SerializeField]
    private UIButton turnButton;
    [SerializeField]
    private UILabel learningLabel;

    private GameObject charaWindow;

    private UI_SkillLearningLevelSelect _skillLearningLevelSelect;
    private UI_LearningCharacterSelectWindow _charaSelectWindow;

    private int selectKeyIndex;

    private CommentaryWindow commentaryWindow;
    private bool isOpenCharaSelectWindow;
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        //生成
        charaWindow = GameObject.Instantiate(charaWindowOriginal);
        charaWindow.transform.parent = transform;
        charaWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The clone is placed under this screen at unit scale, 15 units below centre.
        charaWindow.transform.localPosition = new Vector3(0.0f, -15.0f, 0.0f);
        
        //キャラ窓口
        commentaryWindow = manager.CreateCommentaryWindow(base.gameObject);
        commentaryWindow.SettingCharaAnime("Home_Azito");
        commentaryWindow.SettingCommentary("学习技能", "这里可以使用技能书\n来学习技能\n拿到技能书之后就来这里使用吧");
        string[] randomText = new string[]
        {
            "技能是自动发动的\n比普通攻击强２，３倍以上",
            "技能书可在培养任务的技能书迷宫中入手。BOSS也时常会掉落",
            "已经学会的技能\n可通过使用技能书来提升觉醒率\n技能觉醒后攻击力会提升",
            "每个角色的觉醒技能各不相同\n可在角色详情中确认",
            "首先，以全员学会全部技能为目标而努力吧",
        };
        // Touches and timed events both replace the text with a tip picked at random from the five
        // entries.
        commentaryWindow.OnTouchEvent += () =>
        {
            commentaryWindow.SettingCommentary("学习技能", randomText[UnityEngine.Random.Range(0, randomText.Length)]);
        };
        commentaryWindow.OnTimeEvent += () =>
        {
            commentaryWindow.SettingCommentary("学习技能", randomText[UnityEngine.Random.Range(0, randomText.Length)]);
        };

        //カードキー選択生成
        _skillLearningLevelSelect = new UI_SkillLearningLevelSelect(this, keyButtonOriginal, keyWindow);

        //キャラクター選択ウインドウを生成
        _charaSelectWindow = new UI_LearningCharacterSelectWindow(charaWindow, skillLearningObject, turnButton, this, learningLabel);

        // This must follow construction of the character window, because its button handler starts
        // a coroutine on this object.
        _charaSelectWindow.SetMono(this);

        //静的なメンバに自身を登録
        main = this;
        //identifierの登録
        type = UIEnum.UI_TYPE.UI_SKILL_LEARNING;

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            // ---- 音-----
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);

            // With the character window open, Close only steps back to the book grid; otherwise it
            // opens UI_YADO and closes this screen.
            if (isOpenCharaSelectWindow)
            {
                _charaSelectWindow.OffWindow();
                isOpenCharaSelectWindow = false;
            }else{
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
                Close();
            }
        }));
    }

    //オープンムーブ
    override public void OpenMove()
    {
        base.OpenMove();

        _skillLearningLevelSelect.OnKeySelect();
        _skillLearningLevelSelect.UpdateKeyWindow();

        // OffWindow also calls OpenKeySelect on this object, so the book grid is shown and
        // refreshed once more.
        _charaSelectWindow.OffWindow();
        isOpenCharaSelectWindow = false;
    }



    /// <summary>
    /// キャラクター選択ウインドウを開く
    /// </summary>
    public void OpenCharaSelect()
    {
        // 選択画面を出す
        _charaSelectWindow.OnWindow();

        isOpenCharaSelectWindow = true;
    }

    /// <summary>
    /// カードキー選択ウインドウに戻る
    /// </summary>
    public void OpenKeySelect()
    {
        _skillLearningLevelSelect.OnKeySelect();
        _skillLearningLevelSelect.UpdateKeyWindow();
        isOpenCharaSelectWindow = false;
    }

    public void SetTitleLabel(string text)
    {
        titleLabel.text = text;
    }

    /// <summary>
    /// カードキーのインデックスを設定
    /// </summary>
    /// <param name="index"></param>
    public void SetKeyIndex(int index)
    {
        // The character window reads this index for the book stock and the skill slot; the grid
        // keeps its own copy, returned by GetSelectKeyIndex.
        selectKeyIndex = index;
    }

    /// <summary>
    /// カードキーのインデックスを取得
    /// </summary>
    public int GetKeyIndex()
    {
        return selectKeyIndex;
    }


    /// <summary>
    /// キーウインドウ選択で選ばれたカード種類のインデックスを返す
    /// </summary>
    /// <returns></returns>
    public int GetSelectKeyIndex()
    {
        return _skillLearningLevelSelect.GetSelectKeyIndex();
    }

}
