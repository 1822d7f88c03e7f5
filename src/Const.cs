/// <summary>
/// Exposes the UI character layer constant as GAME_LAYER's UI value.
/// </summary>
public class Const
{
	public enum GAME_LAYER
	{
		UI = GameConst.UI_CHARACTER_LAYER,
	}
}
