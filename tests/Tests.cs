using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected readonly StringWriter Output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(Output);
		// Prefs are static, so without this a value saved by one test would change the defaults
		// seen by the next.
		PlayerPrefs.DeleteAll();
	}

	protected static MainMenuManager Menu()
	{
		Scenes.Load(0);
		return MainMenuManager.Instance;
	}

	protected static string Open(MainMenuManager menu)
	{
		// Joins the names of all active panels with commas, so a result such as MainMenu also
		// proves no other panel is open.
		return string.Join(",", menu.MenuPanels.Where(p => p.activeSelf).Select(p => p.name));
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Sprite(GameObject button)
	{
		return button.GetComponent<Image>().sprite.name;
	}
}

public class MenuTests : SceneTest
{
	[Fact]
	public void StartSetsDefaultsShowsMainPanelAndHidesBanner()
	{
		MainMenuManager menu = Menu();
		Assert.All(new[] { "AutoFire", "MissionCompleted", "Sound", "Music" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
		Assert.Equal("MainMenu", Open(menu));
		Assert.Equal("SoundOn", Sprite(menu.SoundsBtn));
		Assert.False(menu.MusicAS.mute);
		Assert.Contains("AdMob banner hidden", Output.ToString());
	}

	[Fact]
	public void StartAppliesSavedSettingsAndOpensNextMission()
	{
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("MissionCompleted", 3);
		MainMenuManager.IsMissionNext = true;
		MainMenuManager menu = Menu();
		Assert.Equal(new[] { "SoundOff", "MusicOff" }, new[] { Sprite(menu.SoundsBtn), Sprite(menu.MusicBtn) });
		Assert.True(menu.SoundAS.mute && menu.MusicAS.mute);
		Assert.Equal("MissionSelection", Open(menu));
		Assert.Equal("MISSION 3", menu.MissionTitle.text);
		// Mission 3 sits at index 2, so the scroll view is placed at that mission's offset.
		Assert.Equal(menu.MissionsScroll[2], menu.ScrollView.anchoredPosition.x);
	}

	[Fact]
	public void NavigationGoesThroughPanelsAndBackChain()
	{
		MainMenuManager menu = Menu();
		menu.MenuButtonClick("Start");
		Assert.Equal("GunSelection", Open(menu));
		menu.MenuButtonClick("PlayGunSel");
		Assert.Equal("MissionSelection", Open(menu));
		Program.Escape();
		Assert.Equal("GunSelection", Open(menu));
		menu.MenuButtonClick("BackClick");
		Assert.Equal("MainMenu", Open(menu));
		menu.MenuButtonClick("Settings");
		Assert.Equal("Settings", Open(menu));
		Program.Escape();
		Assert.Equal("MainMenu", Open(menu));
		// From MainMenu, back opens ExitDialog with a StartApp ad and back on the dialog closes
		// it; No and Yes are then tried after one more back press.
		Program.Escape();
		Assert.Equal("ExitDialog", Open(menu));
		Assert.Contains("StartApp ad shown", Output.ToString());
		Program.Escape();
		Assert.Equal("MainMenu", Open(menu));
		Program.Escape();
		menu.MenuButtonClick("No");
		Assert.Equal("MainMenu", Open(menu));
		menu.MenuButtonClick("Yes");
		Assert.Contains("Application.Quit", Output.ToString());
	}

	[Fact]
	public void MissionSelectionLocksMissionsNotReachedAndTypesBriefing()
	{
		MainMenuManager menu = Menu();
		menu.MenuButtonClick("PlayGunSel");
		Assert.Equal(new[] { true, false }, menu.MissionSel.Take(2).Select(m => m.activeSelf));
		Assert.Equal("MISSION 1", menu.MissionTitle.text);
		Assert.Equal(menu.MissionAward[0].ToString(), menu.MissionCash.text);
		Assert.True(menu.PlayBtn.interactable);
		menu.MissionSelection(1);
		// With MissionCompleted at its default 1, mission 2 is not reached, so selecting it
		// disables Play.
		Assert.False(menu.PlayBtn.interactable);
		Assert.Equal("MISSION 2", menu.MissionTitle.text);
		Assert.Equal(menu.MissionDetails[1].Substring(0, 1), menu.MissionDesc.text);
		Program.Wait(0.35);
		Assert.InRange(menu.MissionDesc.text.Length, 3, 6);
		// xUnit's StartsWith takes the expected prefix first, so this checks that the shown text
		// is a prefix of the full briefing; 3 to 6 characters after 0.35 s leaves room for timing
		// jitter.
		Assert.StartsWith(menu.MissionDesc.text, menu.MissionDetails[1]);
	}

	[Fact]
	public void PlayShowsInterstitialAndLoadsGamePlayAfterASecond()
	{
		MainMenuManager menu = Menu();
		AdsManager.Instance.ShowInterstitial();
		menu.MenuButtonClick("PlayMissionSel");
		// Counts occurrences by splitting: one show comes from the direct call and one from Play,
		// which works only because AdsManager requests a new interstitial after each show.
		Assert.Equal(2, Output.ToString().Split("AdMob interstitial shown").Length - 1);
		Assert.Equal("Loading", Open(menu));
		// The gameplay scene must be absent after 0.8 s and present after 1.2 s, bracketing a
		// one-second delay.
		Program.Wait(0.8);
		Assert.Null(GameObject.Find("Player"));
		Program.Wait(0.4);
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void SoundAndMusicTogglesSaveShowAndMute()
	{
		MainMenuManager menu = Menu();
		menu.SoundSetting();
		menu.MusicSetting();
		// Each toggle flips its pref from the default 1 to 0; toggling Sound again sets it back to
		// 1 and unmutes.
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music") });
		Assert.Equal(new[] { "SoundOff", "MusicOff" }, new[] { Sprite(menu.SoundsBtn), Sprite(menu.MusicBtn) });
		Assert.True(menu.SoundAS.mute && menu.MusicAS.mute);
		menu.SoundSetting();
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("SoundOn", Sprite(menu.SoundsBtn));
		Assert.False(menu.SoundAS.mute);
	}

	[Fact]
	public void MoreGamesRateUsAndPrivacyPolicyOpenAddresses()
	{
		MainMenuManager menu = Menu();
		foreach (string button in new[] { "MoreGames", "RateUs", "PrivacyPolicy" })
			menu.MenuButtonClick(button);
		Assert.Equal(3, Output.ToString().Split("open https://play.google.com/store/apps/").Length - 1);
		Assert.Contains("details?id=com.example.shooter", Output.ToString());
	}

	[Fact]
	public void RewardedVideoAddsThousandToTotalCash()
	{
		Menu().MenuButtonClick("Rewarded");
		Engine.Frame();
		Assert.Equal("1000", Find<Text>("TotalCash").text);
	}

	[Fact]
	public void DailyRewardFirstClaimThenNotReadyUntilDelay()
	{
		Menu();
		RewardSystem reward = Object.FindObjectOfType<RewardSystem>();
		reward.DRPToggle();
		Assert.Equal(new[] { "100", "200", "300", "400" }, reward.DailyButtons.Select(d => d.GetComponent<Text>().text));
		reward.giveTimePrize(0);
		Engine.Frame();
		Assert.Equal("100", Find<Text>("TotalCash").text);
		Assert.False(reward.DailyButtons[0].GetComponent<Button>().interactable);
		Assert.Equal("Claimed", Sprite(reward.ClaimButton));
		// The countdown reads one minute, or 59 seconds if a clock second has already passed.
		Assert.Matches("^NEXT AWARD IN : 00:0(1:00|0:59)$", reward.TimeLeftDRS.text);
		// A claim before the delay has passed shows NotReady and leaves the cash at 100.
		reward.giveTimePrize(0);
		Assert.Equal("NotReady", Sprite(reward.ClaimButton));
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
		reward.close();
		Assert.False(reward.DailyRewPanel.activeSelf);
	}

	[Fact]
	public void DailyRewardLaterClaimsMultiplyAndResetAfterFour()
	{
		Menu();
		RewardSystem reward = Object.FindObjectOfType<RewardSystem>();
		reward.delaTimeForPrize = 0;
		for (int day = 1; day <= 4; day++)
		{
			reward.giveTimePrize(0);
			// Day n pays 100·n, so the total is 50·n·(n+1): 100, 300, 600, then 1000 after the
			// fourth claim.
			Assert.Equal(50 * day * (day + 1), PlayerPrefs.GetInt("TotalCash"));
			Assert.False(reward.DailyButtons[day - 1].GetComponent<Button>().interactable);
			Engine.Frame();
		}
		// One more frame after the fourth claim re-enables all four buttons and raises the first
		// reward to 500, so the next claim brings the total to 1500.
		Engine.Frame();
		Assert.All(reward.DailyButtons, d => Assert.True(d.GetComponent<Button>().interactable));
		Assert.Equal("500", reward.RewardText1.text);
		reward.giveTimePrize(0);
		Assert.Equal(1500, PlayerPrefs.GetInt("TotalCash"));
		Assert.False(reward.DailyButtons[0].GetComponent<Button>().interactable);
		Assert.Equal("Claimed", Sprite(reward.ClaimButton));
	}

	[Fact]
	public void ResetSceneReloadsMenuKeepingOneRewardedVideo()
	{
		MainMenuManager menu = Menu();
		RewardedVideo_Admob.Instance.ResetScene();
		// Two frames are needed because Frame loads a requested scene only at its end and the new
		// scene's scripts wake on the following Frame.
		Engine.Frame();
		Engine.Frame();
		Assert.NotSame(menu, MainMenuManager.Instance);
		Assert.Single(Engine.Objects, o => o.GetComponent<RewardedVideo_Admob>() != null);
	}

	[Fact]
	public void AutotextTypesItsMessage()
	{
		Menu();
		Text text = Find<Text>("AutoText");
		Assert.Equal("H", text.text);
		Program.Wait(0.35);
		Assert.InRange(text.text.Length, 3, 6);
		Assert.StartsWith(text.text, "Hi this is My first Typing Test! Take 1.");
	}
}

public class GamePlayTests : SceneTest
{
	public GamePlayTests()
	{
		Scenes.Load(1);
	}

	static WeaponBehavior Rifle()
	{
		return Object.FindObjectOfType<PlayerWeapons>().weaponOrder[1].GetComponent<WeaponBehavior>();
	}

	[Fact]
	public void BackShowsLoadedStartAppAdThenQuits()
	{
		// The first back press only shows the StartApp ad; the second one quits.
		Program.Escape();
		Assert.Contains("StartApp ad shown", Output.ToString());
		Assert.DoesNotContain("Application.Quit", Output.ToString());
		Program.Escape();
		Assert.Contains("Application.Quit", Output.ToString());
	}

	[Fact]
	public void HealthPickupHealsTwentyCappedAndVanishes()
	{
		FPSPlayer player = Find<FPSPlayer>("Player");
		Program.Touch("Player", "Health");
		Assert.Equal(70, player.hitPoints);
		player.hitPoints = 95;
		Program.Touch("Player", "Health");
		// 95 + 20 = 115 is cut back to 100 by HealPlayer's cap at maximumHitPoints.
		Assert.Equal(100, player.hitPoints);
		Engine.Frame();
		Assert.Null(GameObject.Find("Health"));
	}

	[Fact]
	public void AmmoPickupAddsAmmoWithSoundAndSelectsNewWeapon()
	{
		WeaponBehavior rifle = Rifle();
		Program.Touch("Player", "Ammo");
		Assert.Equal(40, rifle.ammo);
		Assert.Contains("sound: pickup", Output.ToString());
		Engine.Frame();
		// Find sees only active objects, so the null for Pistol shows the weapon switch turned it
		// off, and the Ammo pickup is gone.
		Assert.True(rifle.haveWeapon && rifle.gameObject.activeSelf);
		Assert.Null(GameObject.Find("Pistol"));
		Assert.Null(GameObject.Find("Ammo"));
	}

	[Fact]
	public void AmmoIsCappedAtMaxAndFullPlaysFullSound()
	{
		PickHealth pickup = Find<PickHealth>("Ammo");
		WeaponBehavior rifle = Rifle();
		rifle.ammo = 80;
		pickup.PickUpItem();
		// 80 plus the pickup's amount is cut to 90, the cap; a further pickup at the cap adds
		// nothing and plays the full sound.
		Assert.Equal(90, rifle.ammo);
		pickup.PickUpItem();
		Assert.Equal(90, rifle.ammo);
		Assert.Contains("sound: ammo full", Output.ToString());
	}

	[Fact]
	public void PickupsVanishAfterEightSeconds()
	{
		Program.Wait(7.5);
		Assert.NotNull(GameObject.Find("Ammo"));
		Program.Wait(0.7);
		Assert.Null(GameObject.Find("Health"));
		Assert.Null(GameObject.Find("Ammo"));
	}

	[Fact]
	public void SoldierSliderFollowsHitPoints()
	{
		Find<CharacterDamage>("Soldier").hitPoints = 40;
		Engine.Frame();
		Slider slider = Find<Slider>("HealthBar");
		Assert.Equal(new[] { 40f, 100f }, new[] { slider.value, slider.maxValue });
	}

	[Fact]
	public void PlayerPrintsOnTarget1()
	{
		Program.Touch("Player", "Target1");
		Assert.Contains("here i am", Output.ToString());
	}
}
