/*
 * Prepares the home screen each time it opens: loads the drop master once, registers with
 * UIManager, loads player status and the map, starts each HomeObj child, then polls the free-reset
 * check every 5 s.
 */
using UnityEngine;
using System.Collections;
public class HomeManager : MonoBehaviour {
	public HomeDropMaster HomeDropMasterData{ get; private set;}


	public void UpdateTimerStart()
	{

	}

	private IEnumerator UpdateHomeData()
	{
		StageDataSaveLoad stageSave = GameManager.getInstance ().stageDataSaveLoad;
		WaitForSeconds	second = new WaitForSeconds (5.0f);
		while (true) {
			stageSave.CheckFreeResetOn ();
			yield return second;
		}
	}

	//ホーム画面トップに来たら開始
	public void HomeIsOpenTitleOrHome()
	{
		if (HomeDropMasterData == null) {
			HomeDropMasterData = new HomeDropMaster ();
			HomeDropMasterData.Loadig();
		}
		//ホーム画面に来たら設定する
		UIManager.getInstance ().SetHomeManager (this);

		//プレイヤーデータのロード
		PlayerManager.GetInstance ().playerStatusLoad ();

		PlayerManagerMap.GetInstance().SettingFirstMap ();

		HomeObj[] objs = transform.GetComponentsInChildren<HomeObj> ();
		foreach (var v in objs) {
			v.StartObj ();
		}

		// The polling loop never exits by itself; it stops when this object is deactivated, which
		// in Unity halts its coroutines.
		StartCoroutine (UpdateHomeData ());
	}

}
