/*
 * Drives the main menu scene: it seeds default PlayerPrefs, shows one entry of MenuPanels at a
 * time by index, applies the saved sound and music mute states, and starts the GamePlay scene. UI
 * buttons call MenuButtonClick with a string id, and Escape goes through the same method as
 * BackClick. Mission selection highlights one entry and enables Play only for missions up to the
 * MissionCompleted value. It also copies the reward into a static field and types the description
 * one character at a time. Static fields keep the chosen mission and its reward across the scene
 * load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start rather than Awake, so it stays null for other scripts until this Start has
	/// run.
	/// </summary>
	public static MainMenuManager Instance;
	public GameObject[] MenuPanels;
	public Text TotalCash;

	//Mission start
	public static int CurrentMission;
	/// <summary>
	/// Reward of the selected mission, kept static so it outlives the switch to the GamePlay scene.
	/// </summary>
	public static int AwardMissionSpec;
	public Text MissionTitle;
	public Text MissionDesc;
	public Text MissionCash;
	public Text MissionGun;
	public Text MissionDamage;
	public GameObject[] MissionGuns;
	public GameObject[] MissionSel;
	public string[] MissionDetails;
	public int[] MissionAward;

	public Button PlayBtn;
	public int MissionTempGun;

	public float[] MissionsScroll;
	public RectTransform ScrollView;
	/// <summary>
	/// When true at Start, the menu opens straight on panel 2 instead of panel 0, and the flag is
	/// cleared so it acts only once.
	/// </summary>
	public static bool IsMissionNext;
	//Mission end

	//Setting start
	public GameObject MusicBtn;
	public GameObject SoundsBtn;
	public GameObject MessageBox;

	public Sprite MusicOn;
	public Sprite MusicOff;
	public Sprite SoundOn;
	public Sprite SoundOff;

	public AudioSource SoundAS;
	public AudioSource MusicAS;
	//Setting end
	void Start()
	{
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Each key is seeded to 1 only when missing, so saved choices survive restarts;
		// MissionCompleted at 1 leaves only the first mission playable.
		if(!PlayerPrefs.HasKey("AutoFire"))
		{
			PlayerPrefs.SetInt("AutoFire",1);
		}
		if(!PlayerPrefs.HasKey("MissionCompleted"))
		{
			PlayerPrefs.SetInt("MissionCompleted",1);
		}
		if(!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound",1);
		}
		if(!PlayerPrefs.HasKey("Music"))
		{
			PlayerPrefs.SetInt("Music",1);
		}
		if(IsMissionNext)
		{
			IsMissionNext = false;
			for(int i=0;i<MenuPanels.Length;i++)
			{
				if(i == 2)
				{
					MissionScrolling();
					MenuPanels[i].SetActive(true);
				}
				else
				{
					MenuPanels[i].SetActive(false);
				}
			}
		}
		else
		{
			for(int i=0;i<MenuPanels.Length;i++)
			{
				if(i == 0)
					MenuPanels[i].SetActive(true);
				else
					MenuPanels[i].SetActive(false);
			}
		}
		// Any stored value other than 0 counts as on here.
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			SoundsBtn.GetComponent<Image>().sprite = SoundOff;
			SoundAS.mute = true;
		}else{
			SoundsBtn.GetComponent<Image>().sprite = SoundOn;
			SoundAS.mute = false;
		}
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			MusicBtn.GetComponent<Image>().sprite = MusicOff;
			MusicAS.mute = true;
		}else{
			MusicBtn.GetComponent<Image>().sprite = MusicOn;
			MusicAS.mute = false;
		}
		AdsManager.Instance.HideBanner();
	}

	void MissionScrolling()
	{
		// MissionCompleted holds the highest playable mission number, 1-based, and above 10
		// neither the selection nor the scroll is changed. Example: a value of 3 selects index 2
		// and scrolls to MissionsScroll[2].
		if(PlayerPrefs.GetInt("MissionCompleted") <= 10)
		{
			MissionSelection(PlayerPrefs.GetInt("MissionCompleted") - 1);
			ScrollView.anchoredPosition = new Vector2(MissionsScroll[PlayerPrefs.GetInt("MissionCompleted") - 1],-32f);
		}
	}
	void Update()
	{
		// Read from PlayerPrefs every frame, so cash added by other scripts, such as the rewarded
		// video callback, appears without any notification.
		TotalCash.text = PlayerPrefs.GetInt("TotalCash").ToString();
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MenuButtonClick("BackClick");
		}
	}

	/// <summary>
	/// Panel indices used here: 0 is the first panel, 1 opens on Settings, 3 on Start, 2 on
	/// PlayGunSel, 4 while loading, and 5 on Back from panel 0, where Yes quits and No returns to
	/// 0.
	/// </summary>
	public void MenuButtonClick(string Pid)
	{
		if(Pid == "Start")
		{
			for(int i=0;i<MenuPanels.Length;i++)
			{
				if(i == 3)
					MenuPanels[i].SetActive(true);
				else
					MenuPanels[i].SetActive(false);
			}
		}
		else if(Pid == "Settings")
		{
			for(int i=0;i<MenuPanels.Length;i++)
			{
				if(i == 1)
					MenuPanels[i].SetActive(true);
				else
					MenuPanels[i].SetActive(false);
			}
		}
		else if(Pid == "PlayGunSel")
		{
			for(int i=0;i<MenuPanels.Length;i++)
			{
				if(i == 2)
				{
					MenuPanels[i].SetActive(true);
					MissionScrolling();
					MissionSelection(PlayerPrefs.GetInt("MissionCompleted") - 1);
				}
				else
					MenuPanels[i].SetActive(false);
			}
		}
		else if(Pid == "PlayMissionSel")
		{
			AdsManager.Instance.ShowInterstitial();
			LoadingScreen();
		}
		else if(Pid == "BackClick")
		{
			// Only the first active panel in this order is closed; with panel 4 active no branch
			// matches, so Escape does nothing during loading.
			if(MenuPanels[0].activeSelf)
			{
				AdsManager.Instance.ShowStartApp();
				MenuPanels[0].SetActive(false);
				MenuPanels[5].SetActive(true);
			}
			else if(MenuPanels[1].activeSelf)
			{
				MenuPanels[1].SetActive(false);
				MenuPanels[0].SetActive(true);
			}
			else if(MenuPanels[2].activeSelf)
			{
				MenuPanels[2].SetActive(false);
				MenuPanels[3].SetActive(true);
			}
			else if(MenuPanels[3].activeSelf)
			{
				MenuPanels[3].SetActive(false);
				MenuPanels[0].SetActive(true);
			}
			else if(MenuPanels[5].activeSelf)
			{
				MenuPanels[5].SetActive(false);
				MenuPanels[0].SetActive(true);
			}
		}
		else if(Pid == "Yes")
		{
			Application.Quit();
		}
		else if(Pid == "No")
		{
			MenuPanels[5].SetActive(false);
			MenuPanels[0].SetActive(true);
		}
		else if(Pid =="MoreGames")
		{			
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
		}
		else if(Pid =="RateUs")
		{			
			Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.bundleIdentifier);
		}
		else if(Pid =="Rewarded")
		{			
			RewardedVideo_Admob.Instance.Reward_Video_Show();
		}
		else if(Pid =="PrivacyPolicy")
		{			
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
		}
	}

	/// <summary>
	/// Flips the saved 1/0 value and keeps the button sprite and mute state in step with it;
	/// MusicSetting does the same for the music source.
	/// </summary>
	public void SoundSetting()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			PlayerPrefs.SetInt("Sound",0);
			SoundsBtn.GetComponent<Image>().sprite = SoundOff;
			SoundAS.mute = true;
		}
		else
		{
			PlayerPrefs.SetInt("Sound",1);
			SoundsBtn.GetComponent<Image>().sprite = SoundOn;
			SoundAS.mute = false;
		}
	}

	public void MusicSetting()
	{
		if(PlayerPrefs.GetInt("Music") == 1)
		{
			PlayerPrefs.SetInt("Music",0);
			MusicBtn.GetComponent<Image>().sprite = MusicOff;
			MusicAS.mute = true;
		}
		else
		{
			PlayerPrefs.SetInt("Music",1);
			MusicBtn.GetComponent<Image>().sprite = MusicOn;
			MusicAS.mute = false;
		}
	}

	void LoadingScreen()
	{
		for(int i=0;i<MenuPanels.Length;i++)
		{
			if(i == 4)
				MenuPanels[i].SetActive(true);
			else
				MenuPanels[i].SetActive(false);
		}
		// Invoked by name after 1 second so the loading panel is shown before the scene load
		// starts; renaming LevelToLoad would stop the load from happening.
		this.Invoke("LevelToLoad", 1f);
	}

	void LevelToLoad()
	{
		SceneManager.LoadSceneAsync("GamePlay");
	}


	/// <summary>
	/// Pid is the zero-based mission index and also indexes MissionDetails and MissionAward
	/// directly, while CurrentMission is one-based. Example: with MissionCompleted 3, Pid 3 gives
	/// CurrentMission 4, which disables Play and shows MessageBox.
	/// </summary>
	public void MissionSelection(int Pid)
	{
		CurrentMission = Pid+1;
		for(int i=0;i<MissionSel.Length;i++)
		{
			if(Pid == i)
				MissionSel[i].SetActive(true);
			else
				MissionSel[i].SetActive(false);
		}
		if(PlayerPrefs.GetInt("MissionCompleted") >= CurrentMission)
		{
			PlayBtn.interactable = true;
			MessageBox.SetActive(false);
		}else{
			PlayBtn.interactable = false;
			MessageBox.SetActive(true);
		}
		MissionTitle.text = "MISSION "+(Pid + 1);
		MissionDesc.text = string.Empty;
		MissionDescChars = MissionDetails[Pid].ToCharArray();
		MissionCash.text = MissionAward[Pid].ToString();
		AwardMissionSpec = MissionAward[Pid];
		// Stopping by name before restarting keeps a previous description from still typing into
		// the cleared text.
		StopCoroutine("AutoType");
		StartCoroutine("AutoType");
	}

	char[] MissionDescChars;

	/// <summary>
	/// Appends one character every 0.1 seconds, so a 40-character description takes about 4
	/// seconds.
	/// </summary>
	IEnumerator AutoType() 
	{
		for(int i = 0; i < MissionDescChars.Length; i++) 
		{
			MissionDesc.text = MissionDesc.text + MissionDescChars[i];
			yield return new WaitForSeconds(0.1f);
		}
	}

}
