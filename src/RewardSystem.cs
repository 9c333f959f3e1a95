/*
 * Runs a four-step reward cycle with a cooldown of delaTimeForPrize seconds, all stored in
 * PlayerPrefs. DailyReward counts claims in the current round, Multiplier grows with each claim
 * after the first, and lastPlayTime holds the time of the last claim. Update compares the current
 * time with lastPlayTime to show a countdown and switch the claim sprite, and it starts a new
 * round once four claims are made. giveTimePrize pays out and records each claim.
 */
using UnityEngine;
using UnityEngine.UI;


public class RewardSystem : MonoBehaviour {

	public GameObject DailyRewPanel;

	public GameObject ClaimButton;
	public GameObject[] DailyButtons;

	public Sprite Claim;
	public Sprite Claimed;
	public Sprite NotReady;

	public Text TimeLeft;
	public Text RewardText1;
	public Text RewardText2;
	public Text RewardText3;
	public Text RewardText4;
	public Text TimeLeftDRS;
	System.DateTime SavedRewardTime;
	/// <summary>
	/// Reference point for timestamp; lastPlayTime is stored from the same count, so the cooldown
	/// comparison depends on both using it.
	/// </summary>
	System.DateTime FirstRewardTime = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
	/// <summary>
	/// Cooldown between claims in seconds; the default of 60 is one minute.
	/// </summary>
	public int delaTimeForPrize = 60;
	public int DailyCash = 100;
	int Hours = 0;
	int Minutes = 0;
	int Seconds = 0;

	int timestamp;
	int SecondsLeft;

	public GameObject prizeCoin;
	bool UpdateDRS;

	void Start ()
	{
		UpdateDRS = true;
		for(int i=0;i<DailyButtons.Length;i++)
		{
			// Buttons at or above the current claim count stay clickable. With DailyReward 2,
			// buttons 0 and 1 are disabled.
			if(PlayerPrefs.GetInt("DailyReward") <= i)
			{
				DailyButtons[i].GetComponent<Button>().interactable = true;
			}
			else
			{
				DailyButtons[i].GetComponent<Button>().interactable = false;
			}


		}
		if(!PlayerPrefs.HasKey("UpdateDailyReward"))
		{
			PlayerPrefs.SetInt("UpdateDailyReward",0);
		}
		if(!PlayerPrefs.HasKey("Multiplier"))
		{
			PlayerPrefs.SetInt("Multiplier",1);
		}
		int RoundStart = 0;  // claims paid before this round: the n-th claim pays n times DailyCash
		if(PlayerPrefs.HasKey("lastPlayTime"))
		{
			// Example: after four claims and a reset, Multiplier is 4 and DailyReward reads 0, so
			// the labels show 5 to 8 times DailyCash.
			RoundStart = PlayerPrefs.GetInt("Multiplier") - PlayerPrefs.GetInt("DailyReward");
		}
		RewardText1.text = (DailyCash * (RoundStart + 1)).ToString();
		RewardText2.text = (DailyCash * (RoundStart + 2)).ToString();
		RewardText3.text = (DailyCash * (RoundStart + 3)).ToString();
		RewardText4.text = (DailyCash * (RoundStart + 4)).ToString();
		UpdateDRS = false;
	}
	void Update ()
	{
		// Truncated to whole seconds and computed every frame, so giveTimePrize uses the value
		// from the latest Update.
		timestamp = (int)(System.DateTime.UtcNow - FirstRewardTime).TotalSeconds ;

		if(UpdateDRS)
		{
			RewardText1.text = (DailyCash * (PlayerPrefs.GetInt("Multiplier") + 1)).ToString();
			RewardText2.text = (DailyCash * (PlayerPrefs.GetInt("Multiplier") + 2)).ToString();
			RewardText3.text = (DailyCash * (PlayerPrefs.GetInt("Multiplier") + 3)).ToString();
			RewardText4.text = (DailyCash * (PlayerPrefs.GetInt("Multiplier") + 4)).ToString();
			UpdateDRS = false;
		}
		if(timestamp - PlayerPrefs.GetInt("lastPlayTime") >= delaTimeForPrize)
		{
			// Update only ever switches to the Claim sprite; DRPToggle and giveTimePrize set the
			// other states.
			ClaimButton.GetComponent<Image>().sprite = Claim;
		}

		SecondsLeft = delaTimeForPrize - (timestamp - PlayerPrefs.GetInt("lastPlayTime"));
		// Deleting the key makes GetInt return 0 and starts a new round; UpdateDRS then relabels
		// on the next Update with Multiplier plus 1 to 4.
		if(PlayerPrefs.GetInt("DailyReward") >= 4)
		{
			PlayerPrefs.DeleteKey("DailyReward");
			UpdateDRS = true;
			for(int i=0;i<DailyButtons.Length;i++)
			{
				DailyButtons[i].GetComponent<Button>().interactable = true;
			}
		}
		if(SecondsLeft > 0)
		{
			// Example: 90 seconds left shows 00:01:30; the hour is taken modulo 24.
			Hours = (SecondsLeft / 3600) % 24;
			Minutes = (SecondsLeft / 60) % 60;
			Seconds = SecondsLeft % 60;
		}
		else
		{
			Hours = 0;
			Minutes = 0;
			Seconds = 0;
		}
		TimeLeft.text = Hours.ToString("00") + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00");
		TimeLeftDRS.text = "NEXT AWARD IN : " + Hours.ToString("00") + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00");
	}



	/// <summary>
	/// The first claim ever pays DailyCash without raising Multiplier. Later claims first raise
	/// Multiplier and then pay DailyCash times the new value. Claiming during the cooldown changes
	/// only the sprite.
	/// </summary>
	public void giveTimePrize(int Pid)
	{
		if(!PlayerPrefs.HasKey("lastPlayTime"))
		{
			PlayerPrefs.SetInt("lastPlayTime",timestamp);
			print ("Initial Timestamp saved...");
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + DailyCash);

			for(int i=0;i<DailyButtons.Length;i++)
			{
				// The loop breaks on its first pass, so this only sets DailyReward to 1 and
				// disables button 0.
				PlayerPrefs.SetInt("DailyReward",i + 1);
				DailyButtons[i].GetComponent<Button>().interactable = false;
				break;
			}
			ClaimButton.GetComponent<Image>().sprite = Claimed;

		}else{
			if(timestamp - PlayerPrefs.GetInt("lastPlayTime") >= delaTimeForPrize)
			{
				PlayerPrefs.SetInt("Multiplier",PlayerPrefs.GetInt("Multiplier") + 1);

				PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + (DailyCash * PlayerPrefs.GetInt("Multiplier")));

				PlayerPrefs.SetInt("lastPlayTime",timestamp);

				for(int i=0;i<DailyButtons.Length;i++)
				{
					// Disables the button matching the current claim count and advances the count
					// by one.
					if(i == PlayerPrefs.GetInt("DailyReward"))
					{
						PlayerPrefs.SetInt("DailyReward",(i + 1));
						DailyButtons[i].GetComponent<Button>().interactable = false;
						break;
					}
				}
				ClaimButton.GetComponent<Image>().sprite = Claimed;
			}else{
				ClaimButton.GetComponent<Image>().sprite = NotReady;
			}
		}
	}

	public void DRPToggle()
	{
		DailyRewPanel.SetActive(true);
		ClaimButton.GetComponent<Image>().sprite = NotReady;
	}

	public void close()
	{
		DailyRewPanel.SetActive(false);
	}
}
