/*
 * Loads story messages from the story_master CSV resource. Each row keeps its first column as an
 * integer id and the rest as messages. StartLoad must run before GetStoryMsgList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryDataBase
{
	public StoryDataBase()
	{
	}

	public void StartLoad()
	{
		_storyDataList = new List<StoryData>();

		{
			//マスターデータをロード
			TextAsset file = Resources.Load(string.Format("Master/{0}", "story_master")) as TextAsset;

			//配列にして返す
			ArrayList masterArray = Library.ConvertCSV(file.ToString());

			foreach (ArrayList Arr in masterArray) {

				StoryData newData = new StoryData();

				newData.id = int.Parse(Arr[0].ToString());
				// Removing the id leaves only the messages for ToArray.
				Arr.Remove(Arr[0]);
				newData.msgList = (string[])Arr.ToArray(typeof(string));

				_storyDataList.Add(newData);
			}
			file = null;//これ特に意味ないかも
		}
	}

	public string[] GetStoryMsgList(int id)
	{
		return _storyDataList.Find(x => x.id == id).msgList;
	}

	private List<StoryData> _storyDataList;

	public class StoryData
	{
		public int		id;
		public string[] msgList;
	}
}
