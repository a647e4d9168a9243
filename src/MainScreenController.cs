/*
 * Wires the main menu buttons to screen changes, Google Play features and an external link, and
 * plays sound 1 on each press. On start it silences audio when music is turned off, and it opens
 * dialog 4 when Escape is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreenController : MonoBehaviour {

	public Button ShopButton;
	public Button SettingsButton;
	public Button MoreAppsButton;
	public Button AchievementsButton;
	public Button PlayButton;
	public Button LeaderboardsButton;

	public GPlaySkripta googlePlayController;

	void Start () 
	{
		// Stops sound 0 when the shared music setting is off, so the main menu starts silent.
		if (!ScreenController.instance.musicStatus)
		{
			ScreenController.instance.soundsController.ZustaviZvuk(0);
		}
		ShopButton.onClick.AddListener(ShowShopScreen);
		SettingsButton.onClick.AddListener(ShowSettingsScreen);
		MoreAppsButton.onClick.AddListener(OpenMoreApps);
		AchievementsButton.onClick.AddListener(ShowAchievements);
		PlayButton.onClick.AddListener(ShowProgressScreen);
		LeaderboardsButton.onClick.AddListener(ShowLeaderboard);
	}
	
	void ShowShopScreen()
	{
		// Clears all three navigation flags before opening the shop, so the shop is not left with
		// a pending jump to another screen.
		ScreenController.instance.gotoSettings = false;
		ScreenController.instance.gotoProgressScreen = false;
		ScreenController.instance.gotoGamePlayScreen = false; 
		ScreenController.instance.PlaySound(1);
		ScreenController.instance.ShowShopScreen();
	}

	void ShowSettingsScreen()
	{
		ScreenController.instance.PlaySound(1);
		// Switches screens directly by activating the settings screen and hiding the main screen.
		ScreenController.instance.SettingsScreen.SetActive(true);
		ScreenController.instance.MainScreen.SetActive(false); 
	}

	void OpenMoreApps()
	{
		ScreenController.instance.PlaySound(1);
		Application.OpenURL(CommunicationController.MoreAppsLink);
	}
	
	void ShowAchievements()
	{
		ScreenController.instance.PlaySound(1);
		googlePlayController.PrikaziAchivmente();
	}

	void ShowProgressScreen()
	{
		ScreenController.instance.PlaySound(1);
		ScreenController.instance.ShowProgressScreen();
	}

	void ShowLeaderboard()
	{
		ScreenController.instance.PlaySound(1);
		googlePlayController.ShowLeaderBoard(0);
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{			
			// Runs on every Escape key release while this component is active.
			DialogController.instance.ShowDialog(4);	
			return;
		}
	}
}
