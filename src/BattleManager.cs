/*
 * Owns a battle's timer and its BattleObj children. StartBattle builds a fresh BattleTimer,
 * collects every BattleObj under this object and calls StartObj on each with this manager. Update
 * then ticks the timer every frame. EndBattle calls EndObj on that same list, so StartBattle must
 * have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleManager : MonoBehaviour {
	
	private BattleTimer battleTimer;
	private List<BattleObj> battleObjs;

	public int NowStageId = 0;
	
	private void Update()
	{
		if( battleTimer != null ){
			battleTimer.UpdateTimer();
		}
	}

	private void Init()
	{
		battleTimer = new BattleTimer();

	}

	public void StartBattle()
	{
		Init();

		BattleObj[] tmpBattleObjs = transform.GetComponentsInChildren<BattleObj>();
		battleObjs = new List<BattleObj>();

		foreach( BattleObj battleObj in tmpBattleObjs )
		{
			battleObjs.Add(battleObj);
			battleObj.StartObj( this );
		}


		//スコアロード
		UI_Battle_CharaStatus.main.ScoreInit();
	}

	public void EndBattle()
	{
		foreach( BattleObj battleObj in battleObjs )
		{
			// 各BattleObjの実装通りにバトル終了時の処理を行います
			battleObj.EndObj();
		}

	}

	
	/// <summary>
	/// バトル用時間管理クラスを取得
	/// </summary>
	/// <returns></returns>
	public BattleTimer GetBattleTimer()
	{
		return battleTimer;
	}

	/// <summary>
	/// バトルオブジェリストを取得
	/// </summary>
	/// <returns></returns>
	public List<BattleObj> GetBattleObjs()
	{
		return battleObjs;
	}
}
