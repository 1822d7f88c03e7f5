/*
 * Wires three NGUI buttons so that each click plays the select sound and then calls the matching
 * public action. The owner must set OnTwitter, OnFaceBook and OnClose before any click; UI_RANK
 * assigns them right after it instantiates a copy.
 */
using UnityEngine;

public class PresentSnsButton : MonoBehaviour {

    [SerializeField]
    UIButton TwitterButton;
    [SerializeField]
    UIButton FaceBookButton;
    [SerializeField]
    UIButton CloseButton;

    public System.Action OnTwitter;
    public System.Action OnFaceBook;
    public System.Action OnClose;

    void Start()
    {
        // Clearing first keeps this handler as the only one on each button.
        TwitterButton.onClick.Clear();
        TwitterButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            OnTwitter();
        }));
        FaceBookButton.onClick.Clear();
        FaceBookButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            OnFaceBook();
        }));
        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            OnClose();
        }));
    }
}
