/*
 * Turns a run of slash-separated drop entries in one parsed CSV row into treasure records, and
 * sorts them into the two lists of a DropData by their rate field.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CsvLoadBase {
	public class DropData {
		//確定ドロップデータ
		public List<TreasureBoxDataBase.TreasureData> TreasureDataList;
		//敵が後出現するドロップ
		public List<TreasureBoxDataBase.TreasureData> fixednessTreasureDataList;

		public DropData() {
			TreasureDataList = new List<TreasureBoxDataBase.TreasureData>();
			fixednessTreasureDataList = new List<TreasureBoxDataBase.TreasureData> ();
		}
	}

	/// <summary>
	/// Reads columns from index onward and stops at the end of the row or at the first empty
	/// column. A bad number, an unknown kind name or fewer than four fields throws, and entries
	/// added before that stay in the lists.
	/// </summary>
	protected void LoadDropItemData(DropData drop, string[] columns , int index )
	{
		while( true )
		{
			{
				if (index >= columns.Length) {
					break;
				}
				//有であるか
				if (columns [index] == string.Empty) {
					break;
				}

				{
					//分割するドロップアイテム
					string[] dropParam = columns [index].Split ('/');

					//ドロップデータ作成
					int j = 0;	
					TreasureBoxDataBase.ITEM_KIND item_kind = (TreasureBoxDataBase.ITEM_KIND)Enum.Parse( typeof( TreasureBoxDataBase.ITEM_KIND) , dropParam[j] , true);	//種類
					int itemId = int.Parse( dropParam[ j +1 ]);		//アイテムId
					int par = int.Parse( dropParam[ j +2 ]);		//確率
					int min = int.Parse( dropParam[ j +3 ]);		//最少
					int max = min;

					if( dropParam.Length >= 6 )
					{
						max = int.Parse( dropParam[ j +4 ]);		//最大
					}

					//type
					SkillStatusFixingManager.CHARA_KIND chara_kind = SkillStatusFixingManager.CHARA_KIND.CHARA_MAX;	//キャラ

					// Layout is kind/id/rate/min[/max][/chara]. With five fields the fifth is the
					// character and max equals min; with six, for example
					// "kind/12/500/1/3/CHARA_HIME", max is 3 and the sixth field is the character.
					if ( dropParam.Length >= 5) {
						chara_kind = (SkillStatusFixingManager.CHARA_KIND)Enum.Parse (typeof( SkillStatusFixingManager.CHARA_KIND), dropParam [ dropParam.Length >= 6 ? j+5 : j+4] , true);	//キャラ
						}




					TreasureBoxDataBase.TreasureData td = new TreasureBoxDataBase.TreasureData( item_kind , itemId ,  par , min , max , chara_kind );

					// A rate of 1000, the value of SkillStatusFixingManager.MAX_PAR, or more goes
					// to the fixedness list.
					if(  par >= 1000 )
					{
						drop.fixednessTreasureDataList.Add(td);
					}
					else
					{
						drop.TreasureDataList.Add(td);
					}
				}

				index++;
			}
		}
	}

}
