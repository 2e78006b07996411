/*
 * Wraps two ad services: AdMob for a top banner and Unity Ads for a rewarded video. Start
 * initializes both and builds the banner when bUseBanner is set, after which it can be shown or
 * hidden. Callers store a method in awardDele before calling ShowRewardedAd_Unity, and that method
 * runs only when the video reports Finished. If no video is ready, the awardFail dialog is shown
 * instead.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using System;

using GoogleMobileAds.Api;

//--------------------
public class AdsManager : MonoBehaviour
{
	//--------------------
	//ads
	//--------------------
	public delegate void awardDelegate();
	//--------------------
	[HideInInspector]
	[System.NonSerialized]
	public static bool awardPlaying = false;
	//--------------------
	[HideInInspector]
	[System.NonSerialized]
	public awardDelegate awardDele;
	//--------------------
	[HideInInspector]
	[System.NonSerialized]
	public bool canAward = false;
	//--------------------
	public bool bUseBanner;
	//--------------------
	private const string adUnitId_banner = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	//--------------------

	//--------------------
	private string appId = "YOUR_ADMOB_APP_ID";

	void Start()
	{
		//--------------------
		MobileAds.Initialize( appId );

		//--------------------
		if ( bannerView != null )
		{
			// bannerView is static, so a banner left by an earlier AdsManager instance is
			// destroyed here before a new one may be built.
			bannerView.Destroy();
		}

		//--------------------
		if ( bUseBanner )
		{
			admob_initBanner();
		}

		//--------------------
		Advertisement.Initialize( "rewardedVideo" );

		//--------------------
		canAward = false;
	}

	//--------------------
	private static BannerView bannerView = null;
	//--------------------
	void admob_initBanner()
	{
		//--------------------
		bannerView = new BannerView( adUnitId_banner, AdSize.SmartBanner, AdPosition.Top );

		//--------------------
		AdRequest request = new AdRequest.Builder().Build();

		//--------------------
		bannerView.LoadAd( request );
	}
	//--------------------
	public void admob_showBanner()
	{
		// Show and hide do nothing until admob_initBanner has built a banner, for example when
		// bUseBanner is false.
		if ( bannerView != null )
		{
			bannerView.Show();
		}
	}
	//--------------------
	public void admob_hideBanner()
	{
		if ( bannerView != null )
		{
			bannerView.Hide();
		}
	}


	//--------------------
	public void ShowRewardedAd_Unity()
	{
		if ( Advertisement.IsReady( "rewardedVideo" ) )
		{
			//--------------------
			var options = new ShowOptions
				{ resultCallback = HandleShowResult };

			//--------------------
			Advertisement.Show( "rewardedVideo", options );
		}
		else
		{
			// When no rewarded video is ready, the failure dialog opens and awardDele is not
			// called.
			awardFail.show();
		}
	}

	//--------------------
	public adsfail awardFail;

	//--------------------
	void HandleShowResult( ShowResult result )
	{
		// Only a Finished result runs the stored awardDele action. Skipped and Failed only log, so
		// the stored action is never run for them.
		switch ( result )
		{
		case ShowResult.Finished:
			Debug.Log( "The ad was successfully shown." );

			//--------------------
			awardDele();

			break;
		case ShowResult.Skipped:
			Debug.Log( "The ad was skipped before reaching the end." );
			break;
		case ShowResult.Failed:
			Debug.LogError( "The ad failed to be shown." );
			break;
		}
	}
}
