using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine;

//REWARDED VIDEO
using UnityEngine.Advertisements;

public class RewardedVideo_Admob : MonoBehaviour {

	RewardBasedVideoAd rewardBasedVideoAd;
	public string UnityIDForRewardedVideo;

	public static bool rewardBasedEventHandlersSet; //check for the event handlers, so they are not added more than once

	ShowOptions ROptions;


	#region Singleton
	static RewardedVideo_Admob _instance = null;
	/// <summary>
	/// When read before any Awake, the instance is looked up in the scene and kept across scene
	/// loads.
	/// </summary>
	public static RewardedVideo_Admob Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<RewardedVideo_Admob>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	void Awake ()
	{
		// A copy created by reloading a scene is destroyed, so only the first instance persists.
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad (this);
		}else if(this != _instance)
		{
			Destroy(gameObject);
		}
	}
	#endregion

	void Start () 
	{
		rewardBasedVideoAd = RewardBasedVideoAd.Instance; //create RewardBasedVideoAd object
		Advertisement.Initialize(UnityIDForRewardedVideo);

		ROptions = new ShowOptions();
		ROptions.resultCallback = RVAdCallbackhandler;

	}


	public void Reward_Video_Show() //play rewarded video
	{
		showRewardVideoAd();
	}

	void showRewardVideoAd()
	{
		// If no ad is ready the call does nothing and no reward follows.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo",ROptions);
		}

		
	}
	public void ResetScene()	//restart scene to initial state - call this from reward event handler
	{
		SceneManager.LoadScene(0);
	}

	void RVAdCallbackhandler(ShowResult result)
	{
		switch(result)
		{
			case ShowResult.Failed:
				//Ad FAILED to show
				break;
			
			// Only a finished view pays, adding 1000 cash; failed and skipped views give nothing.
			case ShowResult.Finished:
				//Ad is Finished
				PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+1000);
				break;
			
			case ShowResult.Skipped:
				//Ad is SKIPPED
				break;
		}
	}
}
