/*
 * Copies ranking entries between RankingData objects and parallel per-field arrays in a shared
 * SaveSystemData, with separate "top" and "around" array sets, and encodes the party list as a
 * digit string. Each Set method replaces all six arrays of one set with new arrays sized to the
 * list count, so index i in every array describes the same entry. Each Get method builds fresh
 * objects from those arrays, taking the count from the Id array. The static converter reads the
 * first three characters of a party text back as single-digit ids.
 */
using System.Collections.Generic;

public class SaveLoad_Ranking{
	private SaveSystemData MySystemData;
	public SaveLoad_Ranking(SaveSystemData data){
		this.MySystemData = data; 
	}

	/// <summary>
	/// The arrays are replaced rather than resized, so an empty list leaves six zero-length arrays
	/// and a later GetTopRanking returns an empty array.
	/// </summary>
	public void SetTopRanking(List<RankingData> ranking){
		int size = ranking.Count;
		MySystemData.Ranking_Top_Id = new long[size];
		MySystemData.Ranking_Top_Name = new string[size];
		MySystemData.Ranking_Top_Score = new long[size];
		MySystemData.Ranking_Top_BattlePower = new long[size];
		MySystemData.Ranking_Top_Party = new string[size];
		MySystemData.Ranking_Top_Rank = new long[size];

		for(int i = 0 ; i < size ; i++){
			MySystemData.Ranking_Top_Id[i] = ranking[i].Id;
			MySystemData.Ranking_Top_Name[i] = ranking[i].Name;
			MySystemData.Ranking_Top_Score[i] = ranking[i].Score;
			MySystemData.Ranking_Top_BattlePower[i] = ranking[i].BattlePower;
			MySystemData.Ranking_Top_Party[i] = ranking[i].Party;
			MySystemData.Ranking_Top_Rank[i] = ranking[i].Rank;
		}
	}

	public RankingData[] GetTopRanking(){
		// The Id array sets the entry count; the other five arrays must be at least as long, which
		// SetTopRanking ensures by giving all six the same size.
		RankingData[] ranking = new RankingData[MySystemData.Ranking_Top_Id.Length];
		for(int i = 0 ; i < ranking.Length ; i++){
			ranking[i] = new RankingData();
			ranking[i].Id = MySystemData.Ranking_Top_Id[i];
			ranking[i].Name = MySystemData.Ranking_Top_Name[i];
			ranking[i].Score = MySystemData.Ranking_Top_Score[i];
			ranking[i].BattlePower = MySystemData.Ranking_Top_BattlePower[i];
			ranking[i].Party = MySystemData.Ranking_Top_Party[i];
			ranking[i].Rank = MySystemData.Ranking_Top_Rank[i];
		}
		return ranking;
	}
	public void SetAroundRanking(List<RankingData> ranking){
		int size = ranking.Count;
		MySystemData.Ranking_Around_Id = new long[size];
		MySystemData.Ranking_Around_Name = new string[size];
		MySystemData.Ranking_Around_Score = new long[size];
		MySystemData.Ranking_Around_BattlePower = new long[size];
		MySystemData.Ranking_Around_Party = new string[size];
		MySystemData.Ranking_Around_Rank = new long[size];
		
		for(int i = 0 ; i < size ; i++){
			MySystemData.Ranking_Around_Id[i] = ranking[i].Id;
			MySystemData.Ranking_Around_Name[i] = ranking[i].Name;
			MySystemData.Ranking_Around_Score[i] = ranking[i].Score;
			MySystemData.Ranking_Around_BattlePower[i] = ranking[i].BattlePower;
			MySystemData.Ranking_Around_Party[i] = ranking[i].Party;
			MySystemData.Ranking_Around_Rank[i] = ranking[i].Rank;
		}
	}

	public RankingData[] GetAroundRanking(){
		RankingData[] ranking = new RankingData[MySystemData.Ranking_Around_Id.Length];
		for(int i = 0 ; i < ranking.Length ; i++){
			ranking[i] = new RankingData();
			ranking[i].Id = MySystemData.Ranking_Around_Id[i];
			ranking[i].Name = MySystemData.Ranking_Around_Name[i];
			ranking[i].Score = MySystemData.Ranking_Around_Score[i];
			ranking[i].BattlePower = MySystemData.Ranking_Around_BattlePower[i];
			ranking[i].Party = MySystemData.Ranking_Around_Party[i];
			ranking[i].Rank = MySystemData.Ranking_Around_Rank[i];
		}
		return ranking;
	}

	/// <summary>
	/// Ids are joined with no separator, e.g. party_List {1, 4, 2} gives "142";
	/// ConvertRankingPartyTextToIdList reads one character per id.
	/// </summary>
	public string  MakeRankingPartyText(){
		string pText = string.Empty;
		foreach(int tmpId in MySystemData.party_List){
			pText += tmpId.ToString();
		}
		return pText;
	}
	/// <summary>
	/// Reads exactly three ids, one per character. A short text, a non-digit character or a null
	/// text throws inside the try, is logged and becomes 0, e.g. "14" gives {1, 4, 0}.
	/// </summary>
	public static List<int> ConvertRankingPartyTextToIdList(string text){
		List<int> ids = new List<int>();
		for(int i = 0; i < 3; ++i){
			try{
				 ids.Add(int.Parse(text[i].ToString()));
			}catch{
				UnityEngine.Debug.LogError("ConvertRankingPartyTextToIdList Error i " +i +"text "+text);
				ids.Add(0);
			}
		}
		return ids;
	}

	/// <summary>
	/// Plain holder for one ranking row, copied field by field to and from the save arrays.
	/// </summary>
	public class RankingData{
		public long Id{
			get;set;
		}
		public string Name{
			get;set;
		}
		public long Score{
			get;set;
		}
		public long BattlePower{
			get;set;
		}
		public string Party{
			get;set;
		}
		public long Rank{
			get;set;
		}
		
	}
}
