/*
 * Shows a popup with a message, a title and one of several button layouts, and passes the player's
 * answer back through callbacks or messages. A creator calls setData to pick the layout and store
 * the target object, and can also call setSendMsg and SetScreenSize. Start later wires each button
 * to play the select sound, run the stored callbacks or send a message to that object, and then
 * call close. close runs OnClose and destroys the dialog's game object, so every button ends the
 * dialog. Subclasses add their own setup through OnStart and can change the Yes behaviour by
 * overriding OnYesAction.
 */
using UnityEngine;
using System;

/// <summary>
/// ダイアログ基底クラス
/// </summary>
public class DialogBase : MonoBehaviour {
	
	/// <summary>
	/// ダイアログの種類
	/// </summary>
	public enum DIALOG_TYPE {
		/// <summary>
		/// Each value selects which button group setData shows; NO_BUTTON leaves every group
		/// hidden.
		/// </summary>
		NO_BUTTON,
		YES_NO,
		OK,
		THREE,
	}
	
	/// <summary>
	/// スクリーンサイズ
	/// </summary>
	public enum SCREEN_SIZE{
		S,   // 480
		M,   // 690
		L,   // 900
		LL,  // 1205
	}	
	
	// 表示テキスト
	[SerializeField]
	private UILabel msgLabel;
	
	// ダイアログのタイトル
	[SerializeField]
	private UILabel msgTitleLabel;
	
	// YESボタン（二択）
	[SerializeField]
	private UIButton YesButton;
	
	// NOボタン（二択）
	[SerializeField]
	private UIButton NoButton;
	
	// OKボタン（一択）
	[SerializeField]
	private UIButton OkButton;
	
	/// <summary>
	/// Buttons of the three-choice layout; each runs its matching OnOneButton, OnTwoButton or
	/// OnThreeButton callback and then closes the dialog.
	/// </summary>
	[SerializeField]
	private UIButton OneButton;
	[SerializeField]
	private UIButton TwoButton;
	[SerializeField]
	private UIButton ThreeButton;
	
	// YESNOボタンを持っているゲームオブジェクト
	[SerializeField]
	private GameObject YesNoObj;
	
	// OKボタンを持っているゲームオブジェクト
	[SerializeField]
	private GameObject OkObj;
	/// <summary>
	/// Parent of the three-choice buttons, which setData shows only for DIALOG_TYPE.THREE.
	/// </summary>
	[SerializeField]
	private GameObject ThreeButtonObj;
	
	// ウィンドウ
	[SerializeField]
	private UISprite WindowObj;
	
	[SerializeField]
	private UIPanel panelObj;
	
	/// <summary>
	/// SetThreeButtonLabel writes indices 0 to 2, so this array needs at least three entries.
	/// </summary>
	[SerializeField]
	private UILabel[] threeButtonLabels;
	
	/// <summary>
	/// Yesボタンを押したときのアクション代理人
	/// </summary>
	public Action OnYes;
	
	/// <summary>
	/// Noボタンを押したときのアクション代理人
	/// </summary>
	public Action OnNo;
		
	/// <summary>
	/// 閉じる時のアクション代理人
	/// </summary>
	public Action OnClose;
	
	/// <summary>
	/// Each of these must be assigned before its button is clicked, because the click handlers call
	/// it without a null check.
	/// </summary>
	public Action OnOneButton;
	public Action OnTwoButton;
	public Action OnThreeButton;
	
	// ダイアログの型
	private DIALOG_TYPE DialogButtonType;
	
	// 表示しているゲームオブジェクト
	private GameObject baseObj;
	
	// 送信メッセージ
	private string sendMsg  = string.Empty;
	/// <summary>
	/// Message name sent to baseObj when No is pressed; empty means nothing is sent. sendMsg serves
	/// the same role for Yes and OK.
	/// </summary>
	private string sendMsgNo  = string.Empty;
	
	/// <summary>
	/// スクロールビュー
	/// </summary>
	[SerializeField]
	private UIScrollView ScrollObject;
	
	/// <summary>
	/// スクロールバー
	/// </summary>
	[SerializeField]
	private GameObject ScrollBar;
	
	/// <summary>
	/// Clearing each onClick list before adding leaves exactly one handler per button, even if the
	/// prefab already had handlers assigned.
	/// </summary>
	void Start() {
		YesButton.onClick.Clear();
		YesButton.onClick.Add(new EventDelegate(()=>{
			OnYesAction();
		}));
		
		NoButton.onClick.Clear();
		NoButton.onClick.Add(new EventDelegate(()=>{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			// On No, the message to baseObj and OnNo both run before close, because close fires
			// OnClose and destroys the dialog.
			if(sendMsgNo != string.Empty) {
				baseObj.SendMessage(sendMsgNo);
			}
			if(OnNo != null) {
				OnNo();
			}
			close();
		}));

		// The OK and three-choice handlers are attached only when OkButton is assigned.
		if(OkButton != null) {
			OkButton.onClick.Clear();
			OkButton.onClick.Add(new EventDelegate(()=>{
				// OK sends sendMsg but does not call OnYes, unlike the Yes path.
				if(sendMsg != string.Empty) {
					baseObj.SendMessage(sendMsg);
				}
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				close();
			}));
			
			OneButton.onClick.Clear();
			OneButton.onClick.Add(new EventDelegate(()=>{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				OnOneButton();
				close();
			}));
			
			TwoButton.onClick.Clear();
			TwoButton.onClick.Add(new EventDelegate(()=>{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				OnTwoButton();
				close();
			}));

			ThreeButton.onClick.Clear();
			ThreeButton.onClick.Add(new EventDelegate(()=>{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				OnThreeButton();
				close();
			}));
		}
		// OnStart runs after the base buttons are wired, so an override can add handlers to them
		// or replace them.
		OnStart();
	}
	
	protected virtual void OnStart() {
	}

	/// <summary>
	/// The message and OnYes run before close, because close fires OnClose and destroys the dialog
	/// object.
	/// </summary>
	protected virtual void OnYesAction() {
		if(sendMsg != string.Empty) {
			baseObj.SendMessage(sendMsg);
		}
		
		if(OnYes != null) {
			OnYes();
		}
		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
		close();
	}

	/// <summary>
	/// ダイアログ作成
	/// </summary>
	public void setData(DIALOG_TYPE type, GameObject obj, string msg, string title) {
		
		DialogButtonType = type;
		
		// 一旦すべてを非表示
		YesNoObj.gameObject.SetActive(false);
		// All groups are hidden first, so only the group for the new type is left visible.
		OkObj.gameObject.SetActive(false);
		ThreeButtonObj.gameObject.SetActive(false);
		
		switch(DialogButtonType) {
		case DIALOG_TYPE.NO_BUTTON:
			break;
		case DIALOG_TYPE.YES_NO:
			YesNoObj.gameObject.SetActive(true);
			break;
		case DIALOG_TYPE.OK:
			OkObj.gameObject.SetActive(true);
			break;
		case DIALOG_TYPE.THREE:
			ThreeButtonObj.gameObject.SetActive(true);
			break;
		}
		
		baseObj = obj;
		// The bracketed prefix is an NGUI colour tag that draws the message text in black.
		msgLabel.text = "[000000]" + msg;
		msgTitleLabel.text = title;
		
		// Scrolling starts switched off; OnScroll turns it back on for long content.
		ScrollObject.enabled = false;
		ScrollBar.SetActive(false);
	}
	
	/// <summary>
	/// nomsg defaults to empty, so a caller that passes only msg gets no message when No is
	/// pressed.
	/// </summary>
	public void setSendMsg(string msg, string nomsg = "") {
		sendMsg = msg;
		sendMsgNo = nomsg;
	}
	
	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	public void close() {
		if(OnClose != null) {
			OnClose();
		}
		// Unity defers Destroy to the end of the frame, so code that runs after close in the same
		// handler still sees a live object.
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// ダイアログのサイズを決める
	/// </summary>
	public void SetScreenSize(SCREEN_SIZE size) {
		// Only the height varies with size; the width stays 680. For example, SCREEN_SIZE.L sizes
		// the window to 680 by 900.
		int w = 680;
		int h = 0;
		
		
		switch(size) {
		case SCREEN_SIZE.S:
			h = 480;
			break;
		case SCREEN_SIZE.M:
			h = 690;
			break;
		case SCREEN_SIZE.L:
			h = 900;
			break;
		case SCREEN_SIZE.LL:
			h = 1205;
			break;
		}
		
		WindowObj.SetDimensions(w, h);
		
	}
	
	public void setObjct(GameObject obj) {
		// Moves obj under the dialog's panel and resets its local position and scale, so it sits
		// centred at natural size in the panel's space.
		obj.transform.parent = panelObj.transform;
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	
	public void SetThreeButtonLabel(string msg1, string msg2, string msg3) {
		threeButtonLabels[0].text = msg1;
		threeButtonLabels[1].text = msg2;
		threeButtonLabels[2].text = msg3;
	}
	
	public void OnScroll() {
		ScrollObject.enabled = true;
		// The view is enabled before ResetPosition, so the content is moved back to its starting
		// scroll position.
		ScrollObject.ResetPosition();
		ScrollBar.SetActive(true);
	}
}
