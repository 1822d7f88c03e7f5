/*
 * Finds badge views by object name among the ViewLabels under the town and stage objects.
 * UpdateDisp then runs as an endless loop that, every two seconds, reads save data and shows or
 * hides each badge. The constructor must find the Chara, Gacha, Raid and Random views before
 * UpdateDisp runs, because the loop uses them directly. The Chara badge depends on isCharaLevelUp,
 * which scans the party's skills for an upgrade the player can afford.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TownIconDisp
{
	private ViewLabels Treasure;
	private ViewLabels Chara;
	private ViewLabels Gacha;
	private ViewLabels SpecialDungeon;
	private ViewLabels Raid;
	private Coroutine dispCoroutine = null;

	public TownIconDisp( GameObject townObj, GameObject Stage )
	{
		// A later ViewLabels of the same name overwrites an earlier one; a name not found leaves its
		// field null.
		ViewLabels[] childObjs = townObj.transform.GetComponentsInChildren<ViewLabels>();

		foreach( ViewLabels obj in childObjs )
		{
			switch( obj.name )
			{
				case "Treasure":Treasure = obj;break;
				case "Chara":Chara = obj;break;
				case "Gacha":Gacha = obj;break;
			}
		}

		childObjs = Stage.transform.GetComponentsInChildren<ViewLabels>();

		foreach( ViewLabels obj in childObjs )
		{
			switch( obj.name )
			{
				case "Random":SpecialDungeon = obj;break;
				case "Raid":Raid = obj;break;
			}
		}
	}

	public void StartUpdateDisp()
	{
	}
	
	public void StopUpdateDisp()
	{
	}

	IEnumerator UpdateDisp()
	{
		// One WaitForSeconds is built once and reused on each pass, so the loop polls every two
		// seconds for as long as it is iterated.
		WaitForSeconds wait = new WaitForSeconds( 2.0f );

		while( true )
		{
			{
				if( isCharaLevelUp() == true)
				{
					Chara.objs[ 0 ].gameObject.SetActive( true );
				}
				else
				{
					Chara.objs[ 0 ].gameObject.SetActive( false );
				}
			}

			if( SaveLoad.GachaData.IsFreeGachaOk() == true)
			{
				Gacha.objs[ 0 ].gameObject.SetActive( true );
			}
			else
			{
				Gacha.objs[ 0 ].gameObject.SetActive( false );
			}

			// Unlike the other badges, the Raid badge toggles the whole Raid object rather than
			// its first child object.
			List<int> _bossList = SaveLoad.getRaidStageList();
			if(_bossList.Count >= 1)
			{
				Raid.gameObject.SetActive(true);
			}
			else
			{
				Raid.gameObject.SetActive(false);
			}

			var list = GameManager.getInstance().stageDataSaveLoad.GetRandomStage();
			bool ok = false;
			// ok becomes true at the first listed random stage played three times or fewer. For
			// example, play counts 5 then 2 stop at the second stage. An empty list leaves ok
			// false.
			for( int idx = 0; idx < list.Count; idx++ )
			{
				var stage = StageDataBaseManager.getInstance().GetStage( list[ idx ] );
				int playNum = GameManager.getInstance().stageDataSaveLoad.GetStagePlayNum( stage.stageId );
				if( playNum <= 3 )
				{
					ok = true;
					break;
				}
			}
			// The special dungeon badge needs the shuffle reset to be allowed and at least one
			// such low-play stage.
			if( SaveLoad.IsOK_ResetSpecialShuffle() == true && ok == true )
			{
				SpecialDungeon.objs[ 0 ].gameObject.SetActive( true );
			}
			else
			{
				SpecialDungeon.objs[ 0 ].gameObject.SetActive( false );
			}

			yield return wait;
		}
	}

	/// <summary>
	/// Returns true at the first party skill that is already learned, is below its max level, has a
	/// nonzero cost, and costs no more than current gold. If no skill meets all four, it returns
	/// false.
	/// </summary>
	bool isCharaLevelUp()
	{
		//スキルツリーが開放されているかの確認
		//開放されている場合はスキルを強化するに十分か確認
		
		for(int i = 0; i < GameConst.PARTY_PLAYER_MAX; i++)
		{
			//キャラが設定されているか確認
			int char_id = SaveLoad.Get_Party_List(i);
			if(char_id == 100)continue;//なしの場合スルー

			for(int j = 0; j < GameConst.MAX_SKILLNUM; j++)
			{
				//振られているか確認
				int lv = SaveLoad.MySystemData.skill_Levels[char_id,j];
				if (lv == 0)continue;//振られていない場合スルー

				//スキルのレベルがマックス？
				int max = SaveLoad.GetSkillMaxLevel(char_id,j);
				if (lv >= max)continue;//マックスの場合スルー

				//お金が足りる？
				int money = SaveLoad.getSkillLevelUpMoney(char_id,j);
				if (money == 0)continue;//０の場合はスルー
				if (SaveLoad.MaterialData.getGold() >= money)
				{
					return true;//できることが一つでもあるなら光る
				}
			}
		}
		return false;//できることが一つもないなら光る必要はなしね
	}
}
