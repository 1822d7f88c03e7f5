/*
 * Name-entry dialog that shows the stored user name and lets a random-name button replace it. On
 * Yes, it strips line breaks from the shown name and saves it before running the base Yes
 * behaviour.
 */
using UnityEngine;

public class NameDialog : DialogBase {

	[SerializeField]
	private UIButton RandomButton;
	[SerializeField]
	private UILabel NameLabel;
	[SerializeField]
	private UILabel ErrorLabel;
	[SerializeField]
	private UIInput UiInput;

	// Use this for initialization
	protected override void OnStart () {
		base.OnStart();

		UiInput.defaultText = SaveLoad.GetUserName() + "";
		NameLabel.text = SaveLoad.GetUserName() + "";
		RandomButton.onClick.Clear();
		RandomButton.onClick.Add(new EventDelegate(()=>{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			NameLabel.text = Library.getRandomName();
		}));
	}

	protected override void OnYesAction()
	{
		NameLabel.text = NameLabel.text.Replace("\n", string.Empty);
		SaveLoad.SetUserName( NameLabel.text );
		base.OnYesAction();
	}

	// ユーザ名前の変更時
	public void OnFinishNameEdit() {
	}
}
