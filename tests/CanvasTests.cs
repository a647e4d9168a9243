/*
 * Tests the main scene's menu, level select, settings and dialogs by starting the scene, replaying
 * command strings through Run and checking shown objects, sprite names, texts, prefs, log lines,
 * opened URLs and Android calls. Open and SpriteOf are the shared helpers, and each test starts
 * its own scene.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Canvas front-end (RiddleMainScene): menu, level select, settings, dialogs.</summary>
public class CanvasTests : GameTest
{
    /// <summary>
    /// TUTA is written as 1 before the caller's setup runs, then the test waits 0.1 second. Unlike
    /// the shop tests' helper, nothing is clicked.
    /// </summary>
    void Open(System.Action before = null)
    {
        Start(Scenes.Main, () => { PlayerPrefs.SetInt("TUTA", 1); before?.Invoke(); });
        Run("wait 0.1");
    }

    /// <summary>
    /// The ?. gives null for an Image with no sprite instead of throwing.
    /// </summary>
    static string SpriteOf(string name) => Get<Image>(name).sprite?.name;

    /// <summary>
    /// The signed-in account "a" lets the achievement and leaderboard buttons reach Play Games. On
    /// the main screen, Escape asks to exit, ExitNo keeps the game running and ExitYes quits.
    /// </summary>
    [Fact]
    public void MenuOpensScreensLinksAndPlayGamesAndBackAsksToExit()
    {
        Open(() => PlayGamesPlatform.SignedInAccount = "a");
        Run("click MainShop");
        Assert.True(Shown("ShopScreen") && !Shown("MainScreen"));
        Run("click ShopBack", "click MainSettings");
        Assert.True(Shown("SettingsScreen"));
        Run("click SettingsBack", "click MainPlay");
        Assert.True(Shown("ProgressScreen") && AlwaysActiveScript.showedScreenOrDialog[1]);
        Run("click ProgressBack", "click MainMoreApps", "click MainAchievements", "click MainLeaderboard");
        Assert.Contains(CommunicationController.MoreAppsLink, Application.OpenedUrls);
        Assert.True(Logged("Play Games achievements") && Logged("Play Games leaderboard"));
        Run("key Escape");
        Assert.True(Shown("ExitDialog"));
        Run("click ExitNo");
        Assert.False(Shown("ExitDialog") || Application.QuitCalled);
        Run("key Escape", "click ExitYes");
        Assert.True(Application.QuitCalled);
    }

    /// <summary>
    /// With CLEngleski at 2, levels 0 and 1 are finished, level 2 is current and level 3 onwards is
    /// locked. Labels are one-based (level2 shows 3), and finished level 1 opens with CLOCK already
    /// in its slots.
    /// </summary>
    [Fact]
    public void LevelSelectShowsProgressAndStartsOnlyOpenLevels()
    {
        Open(() => PlayerPrefs.SetInt("CLEngleski", 2));
        Run("click MainPlay");
        Assert.Equal(2, Find("LevelHolder").transform.childCount);
        Assert.Equal(24, Find("LevelContainer0").transform.childCount);
        Assert.Equal(2, Find("NavigationDots").transform.childCount);
        Assert.Equal(("FinishedLevel", "CurrentLevel", "LockedLevel"), (SpriteOf("level1"), SpriteOf("level2"), SpriteOf("level3")));
        Assert.Equal("3", Find("level2").transform.GetChild(0).GetComponent<Text>().text);
        Run("click level5");
        Assert.True(Logged("Sound: Locked play") && Shown("ProgressScreen"));
        Run("click level1");
        Assert.True(Shown("GamePlayScreen") && !Shown("ProgressScreen"));
        Assert.Equal("CLOCK", Slots());
        // Solving level 2 with TOWEL moves the current sprite on to level 3.
        Run("tap GameBack");
        Run("click level2");
        Type("TOWEL");
        Run("tap GameBack");
        Assert.Equal(("FinishedLevel", "CurrentLevel"), (SpriteOf("level2"), SpriteOf("level3")));
        Run("click ProgressShop", "click ShopBack");
        Assert.True(Shown("ProgressScreen"));
        // Counting before and after checks that ProgressBack plays the back sound exactly once.
        int backs = Count("Sound: Back play");
        Run("click ProgressBack");
        Assert.Equal(backs + 1, Count("Sound: Back play"));
    }

    /// <summary>
    /// One arrow press moves the holder from 0 to -1270 within the 3-second wait, and the dot
    /// animation scales a dot towards 3. An 800-unit drag to the left lands on that same page,
    /// while a following 500-unit drag to the right leaves the holder at -1270.
    /// </summary>
    [Fact]
    public void ArrowsAndDragsMoveWholePagesAndSlideTheDots()
    {
        Open();
        Run("click MainPlay", "click RightArrow", "wait 3");
        RectTransform holder = (RectTransform)Find("LevelHolder").transform;
        Assert.Equal(-1270, holder.anchoredPosition.x, 1);
        Assert.Contains("GoRight", Get<Animator>("NavigationDots").Triggers);
        Assert.InRange(Find("AnimatedDot1").transform.localScale.x, 2.9f, 3);
        Run("click LeftArrow", "wait 3");
        Assert.Equal(0, holder.anchoredPosition.x, 1);
        Assert.InRange(Find("AnimatedDot3").transform.localScale.x, 2.9f, 3);
        // Left then right with only half a second to run: the dots are checked mid-slide, with
        // AnimatedDot2 between 90 and 100 and AnimatedDot3's selected marker off.
        Run("click LeftArrow", "click RightArrow", "wait 0.5");
        Assert.InRange(Find("AnimatedDot2").transform.localPosition.x, 90, 100);
        Assert.False(Shown("AnimatedDot3Selected"));
        Run("drag LevelsScrollView -800 0", "wait 3");
        Assert.Equal(-1270, holder.anchoredPosition.x, 1);
        Run("drag LevelsScrollView 500 0", "wait 3");
        Assert.Equal(-1270, holder.anchoredPosition.x, 1);
    }

    /// <summary>
    /// AdLoader.Fill supplies the headline, description and call to action, which SetUpBoxField
    /// already holds while the banner is hidden on the main screen. The banner shows on level
    /// select and gameplay but not in the shop. Tapping it hides it within 1.1 seconds and logs
    /// nt_banner_cl, and five seconds later a second request has been made.
    /// </summary>
    [Fact]
    public void NativeBannerShowsOnlyOnLevelSelectAndGameplayAndReloadsAfterAClick()
    {
        Open(() => GoogleMobileAds.Api.AdLoader.Fill = new[] { "Best game", "Play it now", "Install" });
        Assert.False(Shown("Banner"));
        Assert.Equal("Best game", SetUpBoxField.adBannerTitle);
        Run("click MainPlay");
        Assert.Equal(("Best game", "Play it now", "Install"), (TextOf("BannerHeadline"), TextOf("BannerDescription"), TextOf("BannerCallToActionShadow")));
        Assert.Contains("NativeBannerShownUnity(true)", AndroidJavaObject.Calls);
        Run("wait 0.1");
        Assert.Equal(160, Get<BoxCollider>("BannerCallToAction").size.x);
        Run("click ProgressBack");
        Assert.False(Shown("Banner"));
        Run("click MainPlay", "click level0", "tap GameShop", "wait 0.1");
        Assert.False(Shown("Banner"));
        Run("click ShopBack", "tap GameBack");
        Assert.True(Shown("Banner"));
        Run("tap BannerHeadline", "wait 1.1");
        Assert.False(Shown("Banner"));
        Assert.Contains("FlurryAndroid(nt_banner_cl)", AndroidJavaObject.Calls);
        Run("wait 5");
        Assert.Equal(2, Count("RequestNativeBannerStartScreenAd called"));
    }

    /// <summary>
    /// With no fill, six seconds give three failed loads.
    /// </summary>
    [Fact]
    public void BannerWithoutFillRetriesEveryThreeSeconds()
    {
        Open();
        Run("click MainPlay", "wait 6");
        Assert.Equal(3, Count("BANNER -> HandleOnAdFailedToLoad: No fill"));
        Assert.False(Shown("Banner"));
    }

    /// <summary>
    /// Each toggle is saved as the string "false" and changes both its label and the label's
    /// shadow. Reopening settings shows the saved state, and the language button plays no click
    /// sound.
    /// </summary>
    [Fact]
    public void SettingsTogglesSaveThroughPlayerPrefsXAndShowTheSameNextVisit()
    {
        Open();
        Run("click MainSettings");
        Assert.Equal("MUSIC ON", TextOf("SettingsMusicLabel"));
        Run("click SettingsMusic", "click SettingsSound", "click SettingsNotifications");
        Assert.Equal(("false", "false", "false"), (PlayerPrefs.GetString("music"), PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("notification")));
        Assert.Equal(("MUSIC OFF", "MUSIC OFF"), (TextOf("SettingsMusicLabel"), TextOf("SettingsMusicLabelShadow")));
        Assert.False(Get<AudioSource>("Music").isPlaying);
        Run("click SettingsBack", "click MainSettings");
        Assert.Equal(("MUSIC OFF", "SOUND OFF", "NOTIFICATIONS OFF"), (TextOf("SettingsMusicLabel"), TextOf("SettingsSoundLabel"), TextOf("SettingsNotificationsLabel")));
        Assert.True(Shown("SettingsSoundOff"));
        int clicks = Count("Sound: Click play");
        Run("click SettingsLanguage");
        Assert.Equal(clicks, Count("Sound: Click play"));
    }

    /// <summary>
    /// The label is fetched before the change, so the assert shows that same Text object
    /// retranslated. Spanish is flag 2 of 14, and afterwards the first page holds 3 levels, with
    /// level 0 starting as five empty slots.
    /// </summary>
    [Fact]
    public void LanguageDialogChangesLanguageAndRebuildsTheLevels()
    {
        Open();
        Text settingsLabel = Get<Text>("MainSettingsLabel");
        Run("click MainPlay", "click ProgressBack", "click MainSettings", "click SettingsLanguage");
        Assert.Equal(14, Find("FlagContainer").transform.childCount);
        Assert.True(Shown("FlagSelected"));
        Assert.Equal("English", Find("Engleski").transform.GetChild(1).GetComponent<Text>().text);
        Run("click Spanish", "wait 0.6");
        Assert.False(Shown("LanguageDialog"));
        Assert.Equal(("Spanish", 2), (PlayerPrefs.GetString("language"), PlayerPrefs.GetInt("FLAG")));
        Assert.Equal("Flag2", SpriteOf("SettingsFlag"));
        Assert.Equal("AJUSTES", settingsLabel.text);
        Run("click SettingsBack", "click MainPlay");
        Assert.Equal(3, Find("LevelContainer0").transform.childCount);
        Run("click level0");
        Assert.Equal("_____", Slots());
    }

    /// <summary>
    /// With CLEngleski at 24, level24 sits on the second page (LevelContainer1), and solving it
    /// moves the saved level to 25. Host.Show's listing is the assert message. ResetNo keeps 25,
    /// while ResetYes sets 0 and leaves only level0 open.
    /// </summary>
    [Fact]
    public void LastPageFollowsASolveAndResetDialogClearsProgressOnYesOnly()
    {
        Open(() => { PlayerPrefs.SetInt("CLEngleski", 24); PlayerPrefs.SetInt("CG", 600); });
        Run("click MainPlay", "click level24", "tap SolveButton", "wait 0.6", "tap GameBack");
        string page = Host.Show("LevelContainer1");
        Assert.True(page.Contains("level24 [FinishedLevel]") && page.Contains("level25 [CurrentLevel]"), page);
        Run("click ProgressBack", "click MainSettings", "click SettingsReset");
        Assert.True(Shown("ResetDialog"));
        Run("click ResetNo");
        Assert.False(Shown("ResetDialog"));
        Assert.Equal(25, PlayerPrefs.GetInt("CLEngleski"));
        Run("click SettingsReset", "click ResetYes");
        Assert.Equal(0, PlayerPrefs.GetInt("CLEngleski"));
        Run("click SettingsBack", "click MainPlay");
        Assert.Equal(("CurrentLevel", "LockedLevel", "LockedLevel", "LockedLevel"), (SpriteOf("level0"), SpriteOf("level1"), SpriteOf("level24"), SpriteOf("level25")));
    }

    /// <summary>
    /// Rating hides its button and saves RATED. Comparing the whole URL list checks that exactly
    /// the rate and privacy links were opened, in that order. A shop opened from settings returns
    /// there through ShopBack or Escape.
    /// </summary>
    [Fact]
    public void RatePrivacyAndShopFromSettings()
    {
        Open();
        Run("click MainSettings", "click SettingsRate", "click SettingsPrivacy");
        Assert.False(Shown("SettingsRate"));
        Assert.True(PlayerPrefsX.GetBool("RATED"));
        Assert.Equal(new[] { CommunicationController.RateLink, CommunicationController.PrivacyPolicyLink }, Application.OpenedUrls);
        Run("click SettingsAddDiamonds", "click ShopBack");
        Assert.True(Shown("SettingsScreen"));
        Run("click SettingsShop", "key Escape", "click SettingsBack", "click MainSettings");
        Assert.False(Shown("SettingsRate"));
        Assert.True(Shown("SettingsScreen"));
    }
}
