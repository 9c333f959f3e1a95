/*
 * Registers itself as the static Instance on Awake and requests a bottom banner and an
 * interstitial from the set unit IDs; other scripts call its show and hide methods through
 * Instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;
	public string BannerID;
	public string InterstitialID;

	BannerView bannerView;
	InterstitialAd interstitial;

	void Awake()
	{
		Instance = this;
		bannerView = new BannerView(BannerID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		interstitial = new InterstitialAd(InterstitialID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	void OnDestroy()
	{
		bannerView.Destroy();
	}

	public void HideBanner()
	{
		bannerView.Hide();
	}

	public void ShowInterstitial()
	{
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
			// Requests the next interstitial at once, so a later call can find one ready.
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}

	public void ShowStartApp()
	{
		StartApp.StartAppWrapper.showAd();
	}
}
