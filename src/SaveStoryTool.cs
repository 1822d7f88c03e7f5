/// <summary>
/// Numbers story progress checkpoints from 1 to 10, ending with ALL_BOSS_END.
/// </summary>
public class SaveStoryTool {
	public SaveStoryTool () {}

	public enum STORY_PROGRESS{
		OPENING_END = 1,
		FIRST_PARTY_SETTING = 2,
		PARTY_SETTING_NEXT = 3,
		SLIME_KING_END_CHECK = 4,
		GOLEM_END_CHECK = 5,
		KUZIRA_END_CHECK = 6,
		MUKURO_END_CHECK = 7,
		MAOU_END_CHECK = 8,
		DRAGON_END_CHECK = 9,
		ALL_BOSS_END = 10,
	}
}
