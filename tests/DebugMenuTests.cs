/*
 * Checks that the debug menu draws only while Library.DEBUG is set, and that its buttons add
 * crystals, show and clear store messages, and turn the menu off.
 */
using UnityEngine;
using Xunit;

public class DebugMenuTests
{
	[Fact]
	public void TheDebugMenuDrawsOnlyWhenDebugIsOnAndItsButtonsWork()
	{
		TestGame.TownSave(11, 0);
		TestGame.Launch("touch 480 320", "wait 3", "touch 480 320", "wait 3");
		Assert.DoesNotContain("gui ", Engine.Show());

		Library.DEBUG = true;
		try {
			long crystals = SaveLoad.MaterialData.GetCristal();
			TestGame.Run("wait 1", "tap 廃課金", "wait 1");
			Assert.Contains("gui デバックオフ", Engine.Show());
			Assert.Equal(crystals + 2000, SaveLoad.MaterialData.GetCristal());

			// The store's messages go to the message line, until it is cleared.
			TestGame.Run("tap 3/UnderButton", "wait 5", "tap 0", "wait 1");
			Assert.Contains("gui label: Debug: / ", Engine.Show());
			TestGame.Run("tap デバックメッセージクリア", "wait 1");
			Assert.Contains("gui label: Debug:\n", Engine.Show());

			TestGame.Run("tap デバックオフ", "wait 1");
			Assert.DoesNotContain("gui ", Engine.Show());
		} finally {
			// DEBUG is static, so it is reset even when an assert fails, to keep the menu from
			// drawing in other tests.
			Library.DEBUG = false;
		}
	}
}
