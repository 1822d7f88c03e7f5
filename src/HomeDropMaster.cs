/*
 * Loads the private-home drop table from the "Master/privateHome_master" text resource. Loadig
 * must run before GetPrivateHomeDrop, which returns the same list instance (null before loading).
 * StartLoadCard splits the CSV with Library.ConvertCSV. It turns each row into a string array,
 * fills a DropData through LoadDropItemData starting at column 1, and adds one entry per row in
 * file order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 私宅でのドロップマスター
/// </summary>
public class HomeDropMaster : CsvLoadBase
{
    List<DropData> dropData;

    public void Loadig()
    {
        dropData = new List<DropData>();
        StartLoadCard(dropData, "privateHome_master");
    }

    /// <summary>
    /// 私宅ドロップのマスターを取得します。
    /// </summary>
    /// <returns>The private home drop.</returns>
    public List<DropData> GetPrivateHomeDrop()
    {
        // Callers get the stored list itself, so changes they make affect later readers too.
        return dropData;
    }

    //CSV読み込み
    private void StartLoadCard( List<DropData> dropList , string fileName )
    {
        var util = Resources.Load(string.Format("Master/{0}", fileName)) as TextAsset;

        var list = Library.ConvertCSV(util.ToString());
        //ここから　一行ずつ読み込み
        foreach (ArrayList array in list)
        {
            //ここから　CSVから取得した一行を構造体をキャスト
            var data = new DropData();

            string[] datas = (string[])array.ToArray(typeof(string));

            // Reading starts at column 1, so column 0 of each row is skipped.
            LoadDropItemData(data, datas, 1);

            dropList.Add(data);
            //ここまでキャスト
        }
        //ここまで　一行ずつ読み込み
        util = null;
    }


}
