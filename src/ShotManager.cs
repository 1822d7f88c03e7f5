/*
 * Pools ten ShotMain copies under this object and hands out free ones; Start stores this instance
 * for GetInstance.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShotManager : BattleObj
{
	
	[SerializeField]
	ShotMain ShotOriginal;
	List<ShotMain> ShotObjs;
	const int MAX_SHOT = 10;
	
	static private ShotManager main;
	
	
	public override void StartObj (BattleManager mgr)
	{
		base.StartObj(mgr);
		// The null check keeps repeated StartObj calls from creating more copies.
		if(ShotObjs == null)
		{
			ShotObjs = new List<ShotMain>();
			for(int i = 0 ; i < MAX_SHOT ; i++)
			{
				ShotMain shot = Instantiate(ShotOriginal);			
				shot.gameObject.SetActive(false);
				shot.transform.parent = transform;
				ShotObjs.Add(shot);
			}
			
			ShotOriginal.gameObject.SetActive (false);
		}
	}
	void Start () {
		main = this;
	}
	
	static public ShotManager GetInstance()
	{
		return main;	
	}
	
	public ShotMain createShotMain()
	{
		// Returns the first inactive shot after resetting it, or null when all ten are active.
		for(int i = 0 ; i < ShotObjs.Count ; i++)
		{
			if(!ShotObjs[i].gameObject.activeSelf)
			{
				ShotObjs[i].CreateInit();
				return ShotObjs[i];
			}
		}
		return null;
	}	
}
