/// <summary>
/// The tutorial steps (SaveLoad.GetTutorialHelp) at which the home screen's bottom buttons open one
/// by one: gacha (0), camp (1, after the first search), quest (2, after the first power-up, and 3
/// while the first quest is unfinished), ranking (8, after the first victory).
/// </summary>
public class TutorialDesprition
{
	public enum TutorialComment
	{
		YADO_START = 0,
		STAGE_TOP_START = 1,
		STAGE_TOP_START_SELECT_CHOICE = 2,
		STAGE_TOP_STAGE_1_1 = 3,
		END_HELP = 8,
	}
}
