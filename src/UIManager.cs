/*
 * Keeps one screen per slot of uis and drives them. UI_Open activates a screen, runs its OnStart
 * only the first time (tracked in started), then runs OpenMove and the OnOpen callback; Update
 * runs Move on each active screen. Closing goes through UIBase.Close. The manager also holds the
 * commentary templates and a list of item results that screens share.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the scene's screens, one per UIEnum.UI_TYPE, opens and closes them and runs the open
/// ones' Move every frame.
/// </summary>
public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; getInstance returns null before any Awake and the most recently awakened
	/// manager after that.
	/// </summary>
	private static UIManager main;

	// Indexed by UIEnum.UI_TYPE.
	[SerializeField]
	private UIBase[] uis = new UIBase[(int)UIEnum.UI_TYPE.Num];

	[SerializeField]
	private CommentaryWindow commentaryWindowPrefab;

	// Speaking characters, found by their name.
	[SerializeField]
	private List<GameObject> commentCharaPrefabs = new List<GameObject>();

	public Action<UIEnum.UI_TYPE, UIBase> OnOpen;

	/// <summary>
	/// A screen that is closed and reopened is not started again.
	/// </summary>
	private bool[] started = new bool[(int)UIEnum.UI_TYPE.Num];
	private HomeManager _homeManager;
	private List<StockItemResult.ItemResultBase> _itemResultData = new List<StockItemResult.ItemResultBase>();

	void Awake()
	{
		main = this;
	}

	public static UIManager getInstance()
	{
		return main;
	}

	void Update()
	{
		foreach (UIBase ui in uis) {
			if (ui != null && ui.gameObject.activeSelf) {
				ui.Move();
			}
		}
	}

	public UIBase UI_Open(UIEnum.UI_TYPE type)
	{
		// There is no null check here, so the slot must hold a screen. Opening a screen that is
		// already open runs OpenMove and OnOpen again.
		UIBase ui = uis[(int)type];
		ui.gameObject.SetActive(true);
		if (!started[(int)type]) {
			started[(int)type] = true;
			ui.OnStart(this);
		}
		ui.OpenMove();
		if (OnOpen != null) {
			OnOpen.Invoke(type, ui);
		}
		return ui;
	}

	public void UI_Close(UIEnum.UI_TYPE type)
	{
		// Closed only when open, so an empty slot is skipped.
		if (is_UI_Open(type)) {
			uis[(int)type].Close();
		}
	}

	/// <summary>
	/// Closes every open screen but the one given; UI_TYPE.Num closes them all.
	/// </summary>
	public void UI_Clear(UIEnum.UI_TYPE except)
	{
		for (int i = 0; i < uis.Length; i++) {
			// Passing UI_HOME closes everything but home.
			if (i != (int)except) {
				UI_Close((UIEnum.UI_TYPE)i);
			}
		}
	}

	public bool is_UI_Open(UIEnum.UI_TYPE type)
	{
		UIBase ui = uis[(int)type];
		return ui != null && ui.gameObject.activeSelf;
	}

	/// <summary>
	/// Whether any screen other than the one given is open.
	/// </summary>
	public bool is_UI_OpenToOutside(UIEnum.UI_TYPE type)
	{
		for (int i = 0; i < uis.Length; i++) {
			if (i != (int)type && is_UI_Open((UIEnum.UI_TYPE)i)) {
				return true;
			}
		}
		return false;
	}

	public List<UIBase> GetUIs()
	{
		// A filtered copy, so changing it leaves uis untouched.
		return new List<UIBase>(uis).FindAll(x => x != null);
	}

	public void SetHomeManager(HomeManager homeManager)
	{
		_homeManager = homeManager;
	}

	public HomeManager GetHomeManager()
	{
		return _homeManager;
	}

	public CommentaryWindow CreateCommentaryWindow(GameObject parent)
	{
		CommentaryWindow window = Instantiate(commentaryWindowPrefab);
		// Setting parent keeps the world position, so the local position and scale are reset to
		// sit the window at the parent's origin.
		window.transform.parent = parent.transform;
		window.transform.localPosition = Vector3.zero;
		window.transform.localScale = new Vector3(1f, 1f, 1f);
		return window;
	}

	public GameObject CreateCommentChara(string charaName)
	{
		// Returns the first prefab with that name; an unknown name gives null.
		GameObject prefab = commentCharaPrefabs.Find(x => x.name == charaName);
		if (prefab == null) {
			return null;
		}
		return Instantiate(prefab);
	}

	public void ClearItemResultData()
	{
		_itemResultData.Clear();
	}

	public void AddItemResultData(StockItemResult.ItemResultBase data)
	{
		_itemResultData.Add(data);
	}

	public List<StockItemResult.ItemResultBase> GetItemResultData()
	{
		// Returns the live list, so ClearItemResultData empties it for every holder.
		return _itemResultData;
	}
}
