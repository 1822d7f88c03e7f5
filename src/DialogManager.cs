/*
 * Instantiates dialog prefabs under its own transform and tracks every open dialog in a list. Each
 * create method parents and resets the new dialog, adds an OnClose handler that removes it from
 * the list, and returns it for the caller to configure further. dialogAllClose and IsOpenDialog
 * use the list to close all dialogs or to report whether any is still alive. GetInstance returns
 * null until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogManager : MonoBehaviour {
	static private DialogManager main = null;
	
	// ダイアログ系
	[SerializeField]
	private DialogBase originalDigalog;
	[SerializeField]
	private NameDialog originalNameDigalog;
	private List<DialogBase> _dialogList;
	
	// Use this for initialization
	void Start () {
		_dialogList = new List<DialogBase>();
		main = this;
	}
	
	public static DialogManager GetInstance()
	{
		return main;
	}
	
	/// <summary>
	/// ダイアログ
	/// </summary>
	public DialogBase createDialog(GameObject baseObj, string title, string msg, DialogBase.DIALOG_TYPE diaType, DialogBase.SCREEN_SIZE size = DialogBase.SCREEN_SIZE.S) {
		DialogBase dialog = Instantiate(originalDigalog);
		dialog.transform.parent = transform;
		dialog.transform.localPosition = new Vector3(0, 0, 0);
		dialog.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		dialog.setData(diaType, baseObj, msg, title);
		dialog.SetScreenSize(size);
		_dialogList.Add(dialog);
		// The removal is added with +=, so callbacks a caller later adds with += also run;
		// assigning OnClose with = would drop this removal.
		dialog.OnClose += ()=>{
			_dialogList.Remove(dialog);
		};
		return dialog;
	}
	
	/// <summary>
	/// Create the name dialog.
	/// </summary>
	/// <returns>The name dialog.</returns>
	public NameDialog CreateNameDialog() {
		NameDialog dialog = Instantiate(originalNameDigalog);
		dialog.transform.parent = transform;
		dialog.transform.localPosition = new Vector3(0, 0, 0);
		dialog.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_dialogList.Add(dialog);
		dialog.OnClose += ()=>{
			_dialogList.Remove(dialog);
		};
		return dialog;
	}
	
	/// <summary>
	/// クリスタルOkNoダイアログ
	/// </summary>
	/// <returns></returns>
	public DialogBase CreateCrystalOkNoDialog() {
		DialogBase dialog = Instantiate(originalDigalog);
		dialog.transform.parent = transform;
		dialog.transform.localPosition = new Vector3(0, 0, 0);
		dialog.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		dialog.setData(
			DialogBase.DIALOG_TYPE.YES_NO, this.gameObject,
			"宝珠可通过看广告获得或用钱买(国内不太能)。要打开购买界面吗？", "宝珠不够哟");
		dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
		_dialogList.Add(dialog);
		
		// OnYes is assigned with =, so it replaces any earlier value; the dialog targets this
		// manager's own object but sends it nothing, because setSendMsg is not called.
		dialog.OnYes = ()=>{
			UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.UI_HOME);
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL);
		};
		
		dialog.OnClose += ()=>{
			_dialogList.Remove(dialog);
		};
		return dialog;
	}
	
	/// <summary>
	/// すべてのダイアログを消す
	/// </summary>
	public void dialogAllClose() {
		// Entries can already be null once their objects are destroyed. Destroying here does not
		// fire OnClose, so the list is replaced afterwards instead of relying on the removal
		// handlers.
		for(int id = 0; id < _dialogList.Count; ++id) {
			if(_dialogList[id] != null) {
				Destroy(_dialogList[id].gameObject);
			}
		}
		_dialogList = new List<DialogBase>();
	}
	
	/// <summary>
	/// ダイアログがシーン上に存在するか
	/// </summary>
	/// <returns></returns>
	public bool IsOpenDialog() {
		if(_dialogList.Count >= 1) {
			foreach(DialogBase dialog in _dialogList) {
				// あった場合はtrueで返す
				if(dialog != null) {
					return true;
				}
			}
			// Every entry was already destroyed, so the stale list is reset before returning
			// false.
			dialogAllClose();
			return false;
		}
		return false;
	}
}
