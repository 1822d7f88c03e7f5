/*
 * Initializes Unity Ads only where the platform supports it; ShowAds shows an ad only when one is
 * ready, and OnAdsOk runs after that ad finishes or is skipped.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager
{
	public Action OnAdsOk;

	public AdsManager()
	{
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}
	}


	public void ShowAds()
	{
		if(Advertisement.IsReady())
		{
			Action<ShowResult> callBack = result => {
				
				if( result == ShowResult.Finished || result == ShowResult.Skipped )
				{
					OnAdsOk();
				}else if( result == ShowResult.Failed )
				{
				}
			};
			ShowOptions op = new ShowOptions();
			op.resultCallback = callBack;
			Advertisement.Show(null , op);
		}
	}
}
