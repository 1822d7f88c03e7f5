using UnityEngine;
using Xunit;

public class SaveAndLoopTests
{
	[Fact]
	public void SaveAllIsReadBackAfterARestart()
	{
		TestGame.NewSave();
		SaveLoad.InitializeAuto();
		long gold = SaveLoad.MaterialData.getGold();
		SaveLoad.MaterialData.addGold(1234);
		SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.OPENING_END);
		SaveLoad.SaveAll();

		TestGame.Restart();
		SaveLoad.InitializeAuto();

		Assert.Equal(gold + 1234, SaveLoad.MaterialData.getGold());
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.OPENING_END, SaveLoad.GetStoryProgress());
	}

	private class FadeEnd : MonoBehaviour
	{
		public int calls;
		void FadeDone() { calls++; }
	}

	[Fact]
	public void FadeRunsFrameByFrameAndReportsItsEnd()
	{
		TestGame.NewSave();
		FadeMove fade = new GameObject("fade").AddComponent<FadeMove>();
		FadeEnd end = new GameObject("end").AddComponent<FadeEnd>();
		fade.StartFade();
		fade.setReturnMsgObj(end.gameObject, "FadeDone");

		Engine.Wait(0.25f);
		Assert.Equal(0, end.calls);
		Engine.Wait(0.5f);
		Assert.Equal(1, end.calls);

		fade.OutFade();
		fade.setReturnMsgObj(end.gameObject, "FadeDone");
		Engine.Wait(1f);
		Assert.Equal(2, end.calls);
	}
}
