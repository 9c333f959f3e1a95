// The game's two scenes in build order, as the Unity editor would save them: each builds its objects
// and sets every field that the scripts read.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Mission i+1 uses Briefings[i]. The award, scroll and selection arrays are built from this
	/// list, so all four keep the same length of ten.
	/// </summary>
	static readonly string[] Briefings =
	{
		"Clear the checkpoint at the village gate.",
		"Rescue the hostages from the warehouse.",
		"Destroy the enemy radio tower.",
		"Hold the bridge until help arrives.",
		"Sweep the harbour for snipers.",
		"Escort the convoy through the pass.",
		"Take back the airfield.",
		"Find the weapons cache in the forest.",
		"Break into the enemy base at night.",
		"Capture the enemy general."
	};

	/// <summary>
	/// The build list is set before loading, so index 0 is MainMenu and index 1 is GamePlay. Two
	/// frames then run before the first print.
	/// </summary>
	public static void Load(int sceneBuildIndex)
	{
		SceneManager.BuildSettings = new (string, Action)[] { ("MainMenu", MainMenu), ("GamePlay", GamePlay) };
		Application.bundleIdentifier = "com.example.shooter";
		SceneManager.LoadScene(sceneBuildIndex);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// A null parent makes a root object. An inactive object is left out of the printed screen.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	static void MainMenu()
	{
		AdsManager ads = Add<AdsManager>("AdsManager");
		ads.BannerID = "test-banner";
		ads.InterstitialID = "test-interstitial";
		Add<RewardedVideo_Admob>("RewardedVideo").UnityIDForRewardedVideo = "1234567";
		GameObject canvas = Make("Canvas", null);
		MainMenuManager menu = Add<MainMenuManager>("MainMenuManager");
		// The order of these names fixes the panel indices used below: 0 main menu, 1 settings, 2
		// mission selection.
		menu.MenuPanels = new[] { "MainMenu", "Settings", "MissionSelection", "GunSelection", "Loading", "ExitDialog" }.Select(p => Make(p, canvas)).ToArray();
		menu.TotalCash = Add<Text>("TotalCash", canvas);
		GameObject missions = menu.MenuPanels[2];
		menu.MissionTitle = Add<Text>("MissionTitle", missions);
		menu.MissionDesc = Add<Text>("MissionDesc", missions);
		menu.MissionCash = Add<Text>("MissionCash", missions);
		menu.PlayBtn = Add<Button>("PlayBtn", missions);
		menu.MessageBox = Make("MessageBox", missions);
		menu.ScrollView = Add<RectTransform>("ScrollView", missions);
		menu.MissionDetails = Briefings;
		// Award grows by 500 per mission: mission 1 gives 500, and mission 10 gives 5000.
		menu.MissionAward = Briefings.Select((b, i) => 500 * (i + 1)).ToArray();
		// Scroll offsets step by -180: mission 1 is at 0, and mission 10 is at -1620.
		menu.MissionsScroll = Briefings.Select((b, i) => -180f * i).ToArray();
		// Each MissionN object under ScrollView gets a child named "Selected", and MissionSel
		// holds those children in mission order.
		menu.MissionSel = Briefings.Select((b, i) => Make("Selected", Make("Mission" + (i + 1), menu.ScrollView.gameObject))).ToArray();
		menu.SoundsBtn = Add<Image>("SoundBtn", menu.MenuPanels[1]).gameObject;
		menu.MusicBtn = Add<Image>("MusicBtn", menu.MenuPanels[1]).gameObject;
		menu.SoundOn = Art("SoundOn");
		menu.SoundOff = Art("SoundOff");
		menu.MusicOn = Art("MusicOn");
		menu.MusicOff = Art("MusicOff");
		menu.SoundAS = Add<AudioSource>("Sounds");
		menu.MusicAS = Add<AudioSource>("Music");

		RewardSystem reward = Add<RewardSystem>("RewardSystem");
		reward.TimeLeft = Add<Text>("TimeLeft", menu.MenuPanels[0]);
		// The panel starts inactive, so it and its day buttons stay off the printed screen until
		// something activates it.
		reward.DailyRewPanel = Make("DailyRewPanel", canvas, false);
		reward.ClaimButton = Add<Image>("ClaimButton", reward.DailyRewPanel).gameObject;
		// Four objects, Day1 to Day4, each carry a Button. Each also gets a Text, and these map in
		// order to RewardText1 to RewardText4.
		reward.DailyButtons = Enumerable.Range(1, 4).Select(d => Add<Button>("Day" + d, reward.DailyRewPanel).gameObject).ToArray();
		Text[] rewardTexts = reward.DailyButtons.Select(d => d.AddComponent<Text>()).ToArray();
		reward.RewardText1 = rewardTexts[0];
		reward.RewardText2 = rewardTexts[1];
		reward.RewardText3 = rewardTexts[2];
		reward.RewardText4 = rewardTexts[3];
		reward.TimeLeftDRS = Add<Text>("TimeLeftDRS", reward.DailyRewPanel);
		reward.Claim = Art("Claim");
		reward.Claimed = Art("Claimed");
		reward.NotReady = Art("NotReady");

		Add<Text>("AutoText", canvas).gameObject.AddComponent<autotext>();
	}

	/// <summary>
	/// A weapon that is not owned starts inactive, so only owned weapons can show as the active "*"
	/// in the HUD.
	/// </summary>
	static GameObject Weapon(string name, GameObject parent, int number, int ammo, int maxAmmo, bool have)
	{
		WeaponBehavior weapon = Add<WeaponBehavior>(name, parent);
		weapon.weaponNumber = number;
		weapon.ammo = ammo;
		weapon.maxAmmo = maxAmmo;
		weapon.haveWeapon = have;
		weapon.gameObject.SetActive(have);
		return weapon.gameObject;
	}

	static void GamePlay()
	{
		FPSPlayer player = Add<FPSPlayer>("Player");
		player.hitPoints = 50;
		player.maximumHitPoints = 100;
		player.gameObject.tag = "Player";
		player.gameObject.AddComponent<Collider>();
		player.gameObject.AddComponent<PlayerManager>();

		Camera camera = Add<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		PlayerWeapons weapons = Add<PlayerWeapons>("Weapons", camera.gameObject);
		// The rifle's number reads GunSelection.SelectedGun when the scene is built. With the
		// default 0 it is 2, and a choice made in the menu before loading carries over.
		weapons.weaponOrder = new[] { Weapon("Pistol", weapons.gameObject, 1, 12, 60, true), Weapon("Rifle", weapons.gameObject, GunSelection.SelectedGun + 2, 10, 90, false) };
		camera.gameObject.AddComponent<CameraControl>().weaponObj = weapons.gameObject;

		// Both pickups use PickHealth with the same sounds and 30 ammo. Each gets a collider so
		// that Touch has one to pass.
		foreach (string name in new[] { "Health", "Ammo" })
		{
			PickHealth pickup = Add<PickHealth>(name);
			pickup.gameObject.AddComponent<Collider>();
			pickup.pickupSound = new AudioClip { name = "pickup", length = 0.5f };
			pickup.fullSound = new AudioClip { name = "ammo full", length = 0.5f };
			pickup.ammoToAdd = 30;
		}
		Add<Collider>("Target1");
		CharacterDamage soldier = Add<CharacterDamage>("Soldier");
		soldier.hitPoints = 100;
		// The health bar is a child of the soldier, so it prints indented under it.
		Add<Slider>("HealthBar", soldier.gameObject).gameObject.AddComponent<SoldierHealth>();
		Add<StartAppBackPlugin>("StartAppBackPlugin");
	}
}
