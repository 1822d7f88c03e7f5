public class SkillData
{
	/// <summary>
	/// The five skill books, in the order of SaveLoad.SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1 to 5.
	/// </summary>
	public static class SkillType
	{
		public const int COROGURA = 0;
		public const int BYUN = 1;
		public const int REVERSE = 2;
		public const int VORUGU = 3;
		public const int SYAFA = 4;
	}
}
