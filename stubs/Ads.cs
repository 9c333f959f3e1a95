// Stand-ins for the ad SDKs (Unity Ads, Google Mobile Ads, StartApp): no network; each writes what it
// would show or hide, and Unity Ads calls back the script's handler as a watched ad does.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId)
		{
			initialized = !string.IsNullOrEmpty(gameId);
		}

		public static bool IsReady(string placementId)
		{
			// Ignores the placement ID: any nonempty game ID makes every placement ready, unlike
			// Unity Ads.
			return initialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Unity Ads: " + placementId + " plays to its end");
			// Always reports Finished at once; the real SDK calls back after playback and may give
			// Skipped or Failed.
			options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("AdMob banner shown");
		}

		public void Hide()
		{
			Console.WriteLine("AdMob banner hidden");
		}

		public void Destroy()
		{
			Console.WriteLine("AdMob banner destroyed");
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !string.IsNullOrEmpty(adUnitId);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Console.WriteLine("AdMob interstitial shown");
			loaded = false;
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool loaded;

		public static void loadAd()
		{
			loaded = true;
		}

		public static void showAd()
		{
			Console.WriteLine("StartApp ad shown");
		}

		public static bool onBackPressed(string gameObjectName)
		{
			if (!loaded)
				return false;
			loaded = false;
			showAd();
			return true;
		}
	}
}
