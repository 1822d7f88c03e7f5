using UnityEngine;

public class BattleObj : MonoBehaviour 
{
	protected BattleManager battleManager;

	public BattleObj()
	{
	}

	/// <summary>
	/// 劇に呼び出してほしいアレ
	/// </summary>
	/// <param name="mgr">Manager.</param>
	public virtual void StartObj(BattleManager mgr)
	{
		// Overrides must call this base, or battleManager stays null.
		battleManager = mgr;
	}

	/// <summary>
	/// 終わったあとにGetComponetと使い分けがめんどくさくならないように
	/// </summary>
	public virtual void EndObj(){
		
	}
}
