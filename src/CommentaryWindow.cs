/*
 * Plays a titled message into a label a little at a time and reports taps and idle time through
 * two events. SettingCommentary loads new text and starts playback. Update then advances one step
 * every 0.02 seconds, skipping over each bracketed colour tag in a single step. When the text has
 * fully appeared, it schedules OnTimeEvent ten seconds later. A tap during playback shows the
 * whole text at once, and a tap after that raises OnTouchEvent. OnMove and FirstSetting are empty
 * hooks for subclasses: OnMove runs every frame and FirstSetting runs once at the end of Awake.
 */
using UnityEngine;
using System;
using System.Collections;

public class CommentaryWindow : MonoBehaviour
{
    //会話窓
    [SerializeField]
    private UILabel commentaryText;

    //会話窓のタイトル
    [SerializeField]
    private UILabel titleText;

    //会話窓のボタン
    [SerializeField]
    private UIButton TalkButton;

    [SerializeField]
    private bool isSound;

    public event Action OnTouchEvent;
    public event Action OnTimeEvent;

    /// <summary>
    /// stackText holds the full text including its leading tag. stackTextIndex is the next
    /// character to reveal and may reach stackText.Length, which marks playback as finished.
    /// </summary>
    private string stackText = string.Empty;
    private int stackTextIndex;
    private GameObject _commentObject;

    /// <summary>
    /// Kept so the pending ten-second wait can be cancelled when new text arrives or before a new
    /// wait starts.
    /// </summary>
    private IEnumerator coroutineNextCommentary;

    void Awake ()
    {
        if (TalkButton != null)
        {
            TalkButton.onClick.Clear();
            TalkButton.onClick.Add(new EventDelegate(() =>
            {
                TouchWindow_SkipMsg();
            }));
        }

        FirstSetting();
    }

    private float timer;
    private bool isTalking;

    void Update()
    {
        OnMove();

        // OnMove runs before this check, so subclasses keep getting frames even when no text is
        // playing.
        if (!isTalking) return;

        timer += Time.deltaTime;

        // Example: text "ab" becomes "[000000]ab", which is 10 characters. Tick one skips the tag
        // to index 8. Tick two shows only the tag. Tick three adds "a". Tick four reaches the end,
        // shows everything and schedules the follow-up.
        if (timer >= 0.02f)
        {
            timer = 0f;

            //再生が終わっていたら何もしない
            if (stackTextIndex >= stackText.Length)
            {
                commentaryText.text = stackText;
                isTalking = false;

                //ここで、次のコメントを開始させる
                //コメント前に処理
                startNextCommentary();
                return;
            }

            //文字再生
            if (isSound && stackTextIndex % 4 == 0)
            {
                //声を鳴らす
                SoundManager.main.Play(SoundManager.SOUND_TYPE.comment);
            }

            // A tag skip reveals nothing this tick; the label catches up on the next normal
            // character. Without a closing bracket the index runs to the end, and the next tick
            // finishes playback.
            if (stackText.Substring(stackTextIndex, 1) == "[")
            {
                //テキストタグが出てきていたら一気に進ませる
                while (stackTextIndex < stackText.Length)
                {
                    //テキストの終端を探す
                    if (stackText.Substring(stackTextIndex, 1) == "]")
                    {

                        //文字列カウントして、終了
                        stackTextIndex++;
                        break;
                    }

                    //文字列カウント
                    stackTextIndex++;
                }
            }
            else
            {
                //通常テキスト
                commentaryText.text = stackText.Substring(0, stackTextIndex);
                stackTextIndex++;
                return;
            }
        }
    }

    //OnMove
    protected virtual void OnMove() { }

    //FirstSetting
    protected virtual void FirstSetting() { }

    public virtual void SettingCommentary(string title, string text)
    {
        // The prefix makes the first tick of every text a tag skip.
        stackText = "[000000]" + text;
        stackTextIndex = 0;
        commentaryText.text = string.Empty;

        if (titleText != null)
        {
            titleText.text = title;
        }
        // Cancelling the pending wait afterwards keeps a timer left over from the previous text
        // from firing OnTimeEvent over this one.
        isTalking = true;

        //コメントを初めて設定したのでnextを解除する
        stopNextCommentary();
    }

    //CharaIcon追加
    public void SettingCharaAnime(string commentChara)
    {
        // Only a non-empty name creates an icon; the icon is parented to this window at a fixed
        // local offset.
        if (commentChara != string.Empty)
        {
            _commentObject = UIManager.getInstance().CreateCommentChara(commentChara);
            if (_commentObject == null)
            {
                Library.LogError("commentCharaError " + commentChara);
                return;
            }
            _commentObject.transform.parent = this.transform;
            _commentObject.transform.localScale = new Vector3(1f, 1f, 1f);
            _commentObject.transform.localPosition = new Vector3(325, 310, 0);
        }
    }

    public void OnOffCommentObject(bool on)
    {
        // Requires SettingCharaAnime to have stored an object first.
        _commentObject.gameObject.SetActive(on);
    }

    //会話窓ボタンを押したときの挙動
    public void TouchWindow_SkipMsg()
    {
        // Ending playback here does not schedule the timed follow-up, because only Update's
        // end-of-text branch starts it.
        if (isTalking)
        {
            //テキスト再生中なら一気に再生する
            isTalking = false;
            commentaryText.text = stackText;
        }
        else
        {
            //ファンクションセット
            if (OnTouchEvent != null)
            {
                OnTouchEvent();
            }
        }
    }

    //stop
    private void stopNextCommentary()
    {
        if (coroutineNextCommentary != null)
        {
            StopCoroutine(coroutineNextCommentary);
            coroutineNextCommentary = null;
        }
    }

    //start
    private void startNextCommentary()
    {
        // Stopping first keeps at most one wait pending.
        stopNextCommentary();
        coroutineNextCommentary = CoroutineNextCommentary();
        StartCoroutine(coroutineNextCommentary);
    }

    //２ページ目を再生する
    private IEnumerator CoroutineNextCommentary()
    {
        yield return new WaitForSeconds(10f);
        if (OnTimeEvent != null)
        {
            OnTimeEvent();
        }
    }

    //tolkボタンを消したいときの用
    public void EraseTalkButton()
    {
        TalkButton.gameObject.SetActive(false);
    }
}
