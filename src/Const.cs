public class Const
{
	public enum GAME_LAYER
	{
		UI = 5,
	}
}
