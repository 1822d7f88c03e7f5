using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager
{
	private AdRequest request;
	private BannerView bannerView;
	int admobNum = 0;

	string Android_Banner = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	string ios_Banner = "YOUR_IOS_BANNER_AD_UNIT_ID";

	public AdMobManager()
	{
	}

	public void RequestBanner()
	{
		Library.LogNumber("Admob Open " + admobNum , 24);
		admobNum++;
		string adUnitId = "unused";
#if UNITY_ANDROID
			//AndroidのときだけAndroidIDをセットする
		adUnitId = Android_Banner;
#elif UNITY_IPHONE
		adUnitId = ios_Banner;
#endif
		
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		
		AdRequest request = new AdRequest.Builder().Build();
		
		bannerView.LoadAd(request);
	}

	public void HideAds()
	{
		if(bannerView != null){

			bannerView.Hide();
		}
	}
}
