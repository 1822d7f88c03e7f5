/// <summary>
/// The first battle's tutorial steps, as kept by SaveLoad.GetTutorialHelp: the battle starts at 3
/// (GameManager.GoToStageSetting) and any step from 3 to 6 ends at 7 on the victory.
/// </summary>
public static class E_TUTORIAL_HELP_TYPE
{
	public const int BATTLE_TOUCH = 3;
	public const int SPECIAL_READY = 4;
	public const int SPECIAL_USE = 5;
	public const int STEP_NONE = 6;
}
