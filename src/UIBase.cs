using UnityEngine;

/// <summary>
/// A screen that UIManager opens and closes. OnStart runs on the first open, OpenMove on every
/// open, Move every frame while open, Close hides it and then runs OnClose.
/// </summary>
public class UIBase : MonoBehaviour
{
	public UIEnum.UI_TYPE type;

	protected UIManager uiManager;

	public System.Action OnClose;

	public virtual void OnStart(UIManager manager)
	{
		uiManager = manager;
	}

	public virtual void OpenMove()
	{
	}

	public virtual void Move()
	{
	}

	public virtual void Close()
	{
		if (!gameObject.activeSelf) return;
		gameObject.SetActive(false);
		if (OnClose != null) {
			OnClose.Invoke();
		}
	}
}
