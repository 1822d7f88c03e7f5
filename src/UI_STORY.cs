/*
 * Plays the story text for the current story progress in a commentary window. OnStart loads the
 * story data and wires the Skip, Next and Close buttons. OpenMove picks the message list, resets
 * to the first entry and shows Skip and Next. The first Move then calls StartStory, which shows
 * entry 0 and subscribes MsgNext to window touches. Each touch advances past empty entries, and on
 * the last entry Skip and Next are swapped for Close.
 */
using UnityEngine;

public class UI_STORY : UIBase
{
    [SerializeField]
    private CommentaryWindow StoryCommentaryWindow;

    [SerializeField]
    private UIButton CloseButton;
    [SerializeField]
    private UIButton SkipButton;
    [SerializeField]
    private UIButton NextButton;

    private StoryDataBase _storyDataBase;
    private int _msgIndex;
    private string[] _storyMsgList;
    private STORY_SCENE _scene;

    enum STORY_SCENE
    {
        FADE_WAIT,
        NORMAL,
    }

    private float _timer;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        // identifierの登録
        type = UIEnum.UI_TYPE.UI_STORY;

        // Blanks the window until a story starts.
        StoryCommentaryWindow.SettingCommentary(string.Empty, string.Empty);

        _storyDataBase = new StoryDataBase();
        _storyDataBase.StartLoad();

        SkipButton.onClick.Clear();
        SkipButton.onClick.Add(new EventDelegate(() => {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            Close();
        }));

        NextButton.onClick.Clear();
        NextButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            StoryCommentaryWindow.TouchWindow_SkipMsg();
        }));

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() => {
            
           SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
           Close();
           }));
    }

    public override void OpenMove()
    {
        base.OpenMove();

        _timer = 0;//タイマー初期化
        _scene = STORY_SCENE.FADE_WAIT;

        // 最初に呼ばれたときには
        _msgIndex = 0;
        _storyMsgList = _storyDataBase.GetStoryMsgList(SaveLoad.GetStoryProgress());

        CloseButton.gameObject.SetActive(false);
        SkipButton.gameObject.SetActive(true);
        NextButton.gameObject.SetActive(true);
    }

    //更新時
    override public void Move()
    {
        base.Move();

        switch (_scene)
        {
            //フェード待ち
            case STORY_SCENE.FADE_WAIT:
                _timer += Time.deltaTime;
                // _timer is reset to 0 in OpenMove and deltaTime is not negative, so this passes
                // on the first Move and the story begins at once.
                if (_timer >= 0f)
                {
                    _timer = 0;

                    StartStory();
                }
                break;
            case STORY_SCENE.NORMAL:
                break;
        }
    }

    /// <summary>
    /// ストーリー開始
    /// </summary>
    private void StartStory()
    {

        // Removing before adding keeps a single subscription when the screen is opened again.
        StoryCommentaryWindow.OnTouchEvent -= MsgNext;
        StoryCommentaryWindow.OnTouchEvent += MsgNext;


        // Only the first entry carries a title; later entries are shown with an empty title.
        StoryCommentaryWindow.SettingCommentary("剧情", _storyMsgList[_msgIndex]);

        _scene = STORY_SCENE.NORMAL;
    }


    /// <summary>
    /// 次のメッセージへ
    /// </summary>
    void MsgNext()
    {
        // At the last entry nothing advances; the buttons switch so that only Close remains.
        if(_msgIndex+1 >= _storyMsgList.Length)
        {
            CloseButton.gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(false);
            NextButton.gameObject.SetActive(false);
        }
        else
        {
            _msgIndex++;
            
            // 空のメッセージは飛ばす
            if(_storyMsgList[_msgIndex] == string.Empty)
            {
                // Example: with entries a, empty, b and the index at 0, the index moves to 1, the
                // empty entry recurses, and b at index 2 is shown. Trailing empty entries keep
                // recursing until the end branch shows Close.
                MsgNext();
            }
            else
            {
                StoryCommentaryWindow.SettingCommentary(string.Empty, _storyMsgList[_msgIndex]);
            }

        }

    }

    
}
