/// <summary>
/// The save's timer slots that the reminders read.
/// </summary>
public class SpecialTimerManager
{
	public static class RESET_TYPE
	{
		// The slot that SaveLoad.IsOK_ResetSpecialShuffle checks.
		public const int SPECIAL_QUEST_RESHUFFLE = (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_TIMER;
		// The free house search's timer (SaveLoadGacha.UpdateFreeGachaNUM).
		public const int SPECIAL_FREE_GACHA = (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER;
	}
}
