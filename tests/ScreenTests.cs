using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void UIManagerOpensAScreenRunsItAndClosesIt()
	{
		TestGame.NewSave();
		UIManager manager = new GameObject("UIManager").AddComponent<UIManager>();
		GameObject screenObj = new GameObject("UI_AUTO_RESULT_GAGE");
		screenObj.SetActive(false);
		UI_Auto_Result_Gage gage = screenObj.AddComponent<UI_Auto_Result_Gage>();
		UIBase[] uis = Engine.Get<UIBase[]>(manager, "uis");
		uis[(int)UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE] = gage;

		UIBase opened = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE);
		Assert.Same(gage, opened);
		Assert.Equal(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE, opened.type);
		Assert.True(manager.is_UI_Open(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE));
		Assert.True(manager.is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME));

		int ended = 0, closed = 0;
		gage.SettingAutoGage(1f);
		gage.OnGageTimeEnd = () => ended++;
		opened.OnClose += () => closed++;
		Engine.Wait(0.5f);
		Assert.Equal(0, closed);
		Engine.Wait(1f);

		Assert.Equal(1, ended);
		Assert.Equal(1, closed);
		Assert.False(manager.is_UI_Open(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE));
		Assert.False(manager.is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME));

		// A second open runs OpenMove again but not OnStart; UI_Close closes it with its handlers.
		manager.UI_Open(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE);
		gage.SettingAutoGage(10f);
		manager.UI_Close(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE);
		Assert.Equal(2, closed);
		manager.UI_Clear(UIEnum.UI_TYPE.Num);
		Assert.Equal(2, closed);
	}
}
