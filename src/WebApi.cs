/*
 * Talks to the ranking server through coroutines started on the MonoBehaviour given to the
 * constructor. RankingUpdate picks the path: with no saved ID (-1), FirstCreate posts the player's
 * data to get one, saves it and calls RankingUpdate again. Otherwise RankingUpdateService posts
 * the data, saves the returned rank and user count, then RankingGetterService fetches the top list
 * and the list around the player. _loadSuccess is cleared when a load starts and set only at the
 * end of RankingGetterService or getVarsion, so callers poll GetRankingSuccess.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using MiniJSON;
using System;

public class WebApi
{
	/// <summary>
	/// Each error path leaves its coroutine with yield break before this is set, so a failed
	/// request leaves it false.
	/// </summary>
	bool _loadSuccess;
	/// <summary>
	/// Form field names used by MakeSendDataForm; rankDataSetting reads the Id, Name, Party, Score
	/// and BattlePower keys back from the server's JSON.
	/// </summary>
	private const string Id_path = "Id";
	private const string Name_path = "Name";
	private const string Score_path = "Score";
	private const string BattlePower_path = "BattlePower";
	private const string Party_path = "Party";
	private const string Tutorial_path = "Tutorial";
	private const string BossKill_path = "BossKill";
	private const string Kakin_path = "Kakin";

	MonoBehaviour _monoBehaviour;

	// The server's address; RANKING_URL (e.g. http://127.0.0.1:8080) points the calls at another one.
	static string RankingHost() { return Environment.GetEnvironmentVariable("RANKING_URL") ?? "http://ranking.example"; }

	public WebApi(MonoBehaviour mono)
	{
		_monoBehaviour = mono;
	}

	public void RankingUpdate()
	{
		// Cleared first so GetRankingSuccess reads false until the whole request chain completes.
		_loadSuccess = false;

		//初ロード
		if (SaveLoad.MySystemData.getID() == -1)
		{
			_monoBehaviour.StartCoroutine(FirstCreate());
		}
		else
		{
			_monoBehaviour.StartCoroutine(RankingUpdateService());
		}
	}

	public void TestAddRanking()
	{
		_monoBehaviour.StartCoroutine(TestRanking());
	}
	IEnumerator TestRanking()
	{
		// Posts a two-byte zero body with the auth header and only logs on success; the response
		// body is not read.
		string url1 = RankingHost() + "/kaihatu/yudora/Yudora_TestRanking.php";

		//エンコードのためにフォームデータを作成する
		byte[] rawData = new byte[2];

		//送信データに認証のヘッダを付けて送信
		WWW www = new WWW(url1, rawData, getPassHeader());
		yield return www;

		try
		{
			if (www == null)
			{
				yield break;
			}
			if (www.error != null)
			{
				yield break;
			}

			Library.LogNumber("Test OK " , 3);
		}
		catch (Exception e)
		{
			if (Library.DEBUG)
			{
				Debug.LogError(e.Message);
			}
		}
	}

	//送りデータをまとめて
	WWWForm MakeSendDataForm(WWWForm baseData)
	{
		// Appends all eight fields to the form it is given and returns that same form; in
		// FirstCreate the Id field is sent as -1.
		baseData.AddField(Id_path, "" + SaveLoad.MySystemData.getID());
		baseData.AddField(Party_path, "" + SaveLoad.RankingData.MakeRankingPartyText());
		baseData.AddField(Name_path, SaveLoad.MySystemData.name);
		baseData.AddField(BattlePower_path, SaveLoad.CalculationBattlePoint().ToString());
		baseData.AddField(Score_path, SaveLoad.MaterialData.GetScore().ToString());
		baseData.AddField(Tutorial_path, SaveLoad.GetTutorialHelp());
		baseData.AddField(BossKill_path, SaveLoad.MySystemData.GetBossKill());
		baseData.AddField(Kakin_path, SaveLoad.MySystemData.GetKakinCristal());
		return baseData;
	}

	IEnumerator FirstCreate()
	{
		// Returns at once if an ID already exists, so only a player without one requests a new ID.
		if (SaveLoad.MySystemData.getID() != -1) { yield break; }

		_loadSuccess = false;
		//初めてのアクセスはここでIDを作る
		string url1 = RankingHost() + "/kaihatu/yudora/Yudora_idCreate.php";

		//エンコードのためにフォームデータを作成する
		WWWForm form = new WWWForm();
		form = MakeSendDataForm(form);

		//エンコードする
		byte[] rawData = form.data;

		//送信データに認証のヘッダを付けて送信
		WWW www = new WWW(url1, rawData, getPassHeader());
		yield return www;

		try
		{
			if (www == null)
			{
				yield break;
			}
			if (www.error != null)
			{
				yield break;
			}

			string debugRetText = Encoding.GetEncoding("utf-8").GetString(www.bytes);
			Library.LogNumber("get_text" + debugRetText, 20);
			// The server answers with a bare integer: -1 starts a fresh FirstCreate at once, any
			// other value becomes the player's ID; non-numeric text throws and only reaches the
			// debug log.
			if (Int32.Parse(debugRetText) == -1)
			{
				_monoBehaviour.StartCoroutine(FirstCreate());
			}
			else
			{
				Library.LogNumber("OK" , 20);
				SaveLoad.MySystemData.setID(Int32.Parse(debugRetText));
				SaveLoad.SaveAll();
				// With the ID now saved, this call takes the RankingUpdateService branch.
				RankingUpdate();
			}
		}
		catch (Exception e)
		{
			if (Library.DEBUG)
			{
				Debug.LogError(e.Message);
				Library.LogNumber("ERR " + e.Message, 20);
			}
		}
	}

	IEnumerator RankingUpdateService()
	{
		_loadSuccess = false;

		Library.LogNumber("RankingUpdateService" , 10);

		string url1 = RankingHost() + "/kaihatu/yudora/Yudora_postRanking.php";
		
		//エンコードのためにフォームデータを作成する
		WWWForm form = new WWWForm();
		form = MakeSendDataForm(form);

		byte[] rawData = form.data;
		
		//送信データに認証のヘッダを付けて送信
		WWW www = new WWW(url1, rawData, getPassHeader());
		yield return www;
		
		try
		{
			if (www == null)
			{
				yield break;
			}
			if (www.error != null)
			{
				yield break;
			}

			//レスポンスは文字列で、数字・numのフォーマットで帰ってくる
			string debugRetText = Encoding.GetEncoding("utf-8").GetString(www.bytes);
			
			// The body is "rank/max", e.g. "12/300" gives rank 12 of 300 users; a body without '/'
			// throws on splitText[1] and ends in the catch.
			string[] splitText = debugRetText.Split('/');
			int rank = Int32.Parse(splitText[0]);                       // 1Pはランキング
			int max = Int32.Parse(splitText[1]);

			// -1 means the server rejected this ID, so it is reset to -1 and a new one is
			// requested.
			if (rank == -1)
			{
				SaveLoad.MySystemData.setID(-1);
				_monoBehaviour.StartCoroutine(FirstCreate());
			}
			else
			{
				SaveLoad.MySystemData.setRank(rank);
				SaveLoad.MySystemData.SetMaxUser(max);
				
				//RANK取得処理（上、自分、その周囲に呼ぶ）
				_monoBehaviour.StartCoroutine(RankingGetterService());
			}
		}
		catch (Exception e)
		{
			if (Library.DEBUG)
			{
				Debug.LogError(e.Message);
			}
		}
	}

	IEnumerator RankingGetterService()
	{
		Library.LogNumber("RankingGetterService" , 20);
		// Two passes in order: pass 0 fetches the top list, pass 1 the list around the player;
		// both post only the player's id.
		for (int accessNum = 0; accessNum < 2; ++accessNum)
		{
			string url = string.Empty;
			if (accessNum == 0)
			{
				//TOP5
				url = RankingHost() + "/kaihatu/yudora/Yudora_getRanking.php";
			}
			else if (accessNum == 1)
			{
				//自分の順位取得
				url = RankingHost() + "/kaihatu/yudora/Yudora_getRankingMy.php";
			}
			byte[] rawData = new byte[0];
			WWWForm form = new WWWForm();
			form.AddField("id", SaveLoad.MySystemData.getID() );
			rawData = form.data;
			
			WWW www = new WWW(url, rawData, getPassHeader());
			yield return www;
			
			try
			{
				Library.LogNumber("RankingGetterService2" , 20);

				if (www == null)
				{
					Library.LogNumber("RankingGetterService2-1" , 20);
					yield break;
				}
				if (www.error != null)
				{
					Library.LogNumber("RankingGetterService2-2" + www.error , 20);
					yield break;
				}
				
				Library.LogNumber("RankingGetterService3" , 20);
				string debugRetText = Encoding.GetEncoding("utf-8").GetString(www.bytes);
				
				Library.LogNumber("RankingGetterService4" , 20);
				//戻り値を取得するためのあれ
				var retList = Json.Deserialize(www.text) as IList;
				if (retList == null)
				{
					yield break;
				}

				List<SaveLoad_Ranking.RankingData> rankDatas = new List<SaveLoad_Ranking.RankingData>();
				int cnt = 0;
				int cnt2 = 0;
				foreach (IDictionary param in retList)
				{
					SaveLoad_Ranking.RankingData rData = rankDataSetting(param);
					// Ranks first follow list order from 1; cnt2 keeps the index of the player's
					// own row and stays 0 if that row is absent.
					rData.Rank = cnt + 1; //順位は0下Ｓタート
					if (SaveLoad.MySystemData.getID() == rData.Id)
					{
						//自分はcnt２に入れとく
						cnt2 = cnt;
					}
					rankDatas.Add(rData);
					++cnt;
				}

				//ランキングを増やすことにした
				if (accessNum == 1)
				{
					for (int i = 0; i < rankDatas.Count; ++i)
					{
						// Around-list ranks are rebuilt from the saved rank: with the player at
						// index 2 and saved rank 40, index 0 becomes 38 and index 4 becomes 42.
						rankDatas[i].Rank = i - cnt2 + SaveLoad.MySystemData.getRanking();
					}
				}




				if (accessNum == 0)
				{
					SaveLoad.RankingData.SetTopRanking(rankDatas);
				}
				else if (accessNum == 1)
				{	//呼ばれた順番を守る
					SaveLoad.RankingData.SetAroundRanking(rankDatas);
				}
			}
			catch (Exception e)
			{
				if (Library.DEBUG)
				{
					Library.LogNumber("RankingGetterService err " + e.Message , 20);
					Debug.LogError(e.Message);
				}
				yield break;
			}

		}

		// Reached only when both passes succeed; the first load is marked done and saved before
		// success is reported.
		SaveLoad.MySystemData.setFirstLoad(1);
		SaveLoad.SaveAll();

		_loadSuccess = true;
	}

	SaveLoad_Ranking.RankingData rankDataSetting(IDictionary param)
	{
		SaveLoad_Ranking.RankingData ret = new SaveLoad_Ranking.RankingData();
		// Values arrive as JSON strings; Int64.Parse throws on a missing or non-numeric value,
		// which stops the getter loop in its catch.
		ret.Id = Int64.Parse((string)param[Id_path]);
		ret.Name = (string)param[Name_path];
		ret.Party = (string)param[Party_path];
		ret.Score = Int64.Parse((string)param[Score_path]);
		ret.BattlePower = Int64.Parse((string)param[BattlePower_path]);

		return ret;
	}

	SaveLoad_Ranking.RankingData RankDataInit()
	{
		SaveLoad_Ranking.RankingData ret = new SaveLoad_Ranking.RankingData();
		ret.Id = -1;
		return ret;
	}

	public IEnumerator getVarsion()
	{

		_loadSuccess = false;

		string url1 = RankingHost() + "/kaihatu/yudora/Yudora_VarSend.php";

		//エンコードのためにフォームデータを作成する
		byte[] rawData = new byte[2];

		//送信データに認証のヘッダを付けて送信
		WWW www = new WWW(url1, rawData, getPassHeader());

		// Zeroed before waiting, so a failed request leaves 0. A parse failure also leaves 0 but
		// still sets _loadSuccess to true, because the catch falls through.
		SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVER_VAR] = 0;
		yield return www;
		
		try
		{
			if (www == null)
			{
				yield break;
			}
			if (www.error != null)
			{
				yield break;
			}
			string debugRetText = Encoding.GetEncoding("utf-8").GetString(www.bytes);
			Library.LogNumber("get_text " + debugRetText, 3);
			SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVER_VAR] = Int32.Parse(debugRetText);
			SaveLoad.SaveAll();

		}
		catch (Exception e)
		{
			if (Library.DEBUG)
			{
				Debug.LogError(e.Message);
			}
		}


		_loadSuccess = true;
		yield break;
	}

	public bool GetRankingSuccess()
	{
		return _loadSuccess;
	}

	Dictionary<string, string> getPassHeader()
	{
		Dictionary<string, string> param = new Dictionary<string,string>();
		// The server's account comes from the settings RANKING_USER and RANKING_PASSWORD; none is built in.
		string user = Environment.GetEnvironmentVariable("RANKING_USER");
		// Without RANKING_USER the dictionary is empty and no Authorization header is sent.
		// Otherwise this is HTTP Basic: Base64 of the ASCII bytes of "user:password", and an unset
		// password gives "user:".
		if (user != null)
		{
			param["Authorization"] = "Basic " + System.Convert.ToBase64String( System.Text.Encoding.ASCII.GetBytes( user + ":" + Environment.GetEnvironmentVariable("RANKING_PASSWORD") ) );
		}
		return param;
	}
}
