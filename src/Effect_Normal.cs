public class Effect_Normal
{
	// The slash direction that a hero's animation tags pick (slash_l_down, slash_l_upper).
	public enum SLASH_TYPE
	{
		L_DOWN,
		L_UPPER,
	}
}
