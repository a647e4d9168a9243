/*
 * Settings and shop tests in the World scene. OpenSettings and OpenShop start the scene and tap
 * the menu button. OpenShop seeds the "OFFERS" string only together with "UPDATE" 1. Results are
 * read from PlayerPrefs, AndroidJavaObject.Calls, logged sound lines, and which children of each
 * button are active.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>World-space settings (SettingsScript, LanguageScript, SliderClicker2) and shop (ShopScript, SliderClicker1).</summary>
public class WorldSettingsShopTests : GameTest
{
    void OpenSettings() { Start(Scenes.World); Run("tap SettingsButton"); }

    void OpenShop(string offers = null)
    {
        Start(Scenes.World, () => { if (offers != null) { PlayerPrefs.SetInt("UPDATE", 1); PlayerPrefs.SetString("OFFERS", offers); } });
        Run("tap ShopButton");
    }

    /// <summary>
    /// Uses activeSelf, the child's own flag, whether or not its parent is shown.
    /// </summary>
    static bool Part(string button, int child) => Find(button).transform.GetChild(child).gameObject.activeSelf;

    [Fact]
    public void TogglesAreSavedAndRedrawnOnTheNextVisit()
    {
        // Music off saves "false", stops the music and swaps children 4 and 5. The click sound is
        // silent while sound is off and plays once on turning it back on. A new visit redraws the
        // saved off states from the prefs.
        OpenSettings();
        Run("tap MusicButton");
        Assert.Equal("false", PlayerPrefs.GetString("music"));
        Assert.True(Logged("Sound: Music stop"));
        Assert.True(Part("MusicButton", 5) && !Part("MusicButton", 4));
        Assert.Equal("GreySide", Find("MusicButton").transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
        int clicks = Count("Sound: Click play");
        Run("tap SoundButton");
        Assert.Equal(clicks, Count("Sound: Click play"));
        Run("tap SoundButton");
        Assert.Equal(clicks + 1, Count("Sound: Click play"));
        Run("tap NotificationButton");
        Assert.Equal("false", PlayerPrefs.GetString("notification"));
        Run("tap SettingsBack", "tap SettingsButton");
        Assert.True(Part("MusicButton", 9) && Part("NotificationButton", 10) && !Part("SoundButton", 9));
        Assert.Equal("MUSIC OFF", TextOf("MusicButtonOffLabel"));
        Run("tap MusicButton");
        Assert.Equal("true", PlayerPrefs.GetString("music"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void NewFlagChangesLanguageTextsAndRiddlesWhileTheCurrentOneJustCloses()
    {
        // Child 0 of a flag marks the current language. A new flag closes the screen, saves French
        // with FLAG 1, relabels texts, swaps the flag sprite, reloads riddles (riddle 2's answer
        // becomes "HORLOGE") and tells Android. The current flag only closes, with no second
        // Android call.
        OpenSettings();
        Run("wait 0.1", "tap LanguageButton");
        Text shop = Get<Text>("SettingsShopButtonLabel");
        Assert.True(Find("FlagEngleski").transform.GetChild(0).gameObject.activeSelf);
        Run("tap FlagFrench");
        Assert.False(Shown("LanguageScreen"));
        Assert.Equal(("French", 1), (PlayerPrefs.GetString("language"), PlayerPrefs.GetInt("FLAG")));
        Assert.Equal("BOUTIQUE", shop.text);
        Assert.Equal("Flag1", Get<SettingsScript>("SettingsScreen").flagHolder.sprite.name);
        Assert.Equal("HORLOGE", AlwaysActiveScript.xmlHolder.ChildNodes[1].ChildNodes[1].InnerText);
        Assert.Contains("VratiJezikAndroidu(1)", AndroidJavaObject.Calls);
        Run("tap LanguageButton", "tap FlagFrench");
        Assert.False(Shown("LanguageScreen"));
        Assert.Single(AndroidJavaObject.Calls, "VratiJezikAndroidu(1)");
        Run("tap LanguageButton", "tap LanguageBack");
        Assert.False(Shown("LanguageScreen"));
        Assert.True(AlwaysActiveScript.showedScreenOrDialog[3]);
    }

    [Fact]
    public void ResetAsksFirstAndClearsOnlyOnYes()
    {
        // No keeps progress 5. Yes zeroes both progress and page and closes the dialog.
        Start(Scenes.World, () => { PlayerPrefs.SetInt("CLEngleski", 5); PlayerPrefs.SetInt("CPEngleski", 1); });
        Run("tap SettingsButton", "tap ResetButton");
        Assert.True(Shown("AreYouSureDialog"));
        Run("tap NoButton");
        Assert.False(Shown("AreYouSureDialog"));
        Assert.Equal(5, PlayerPrefs.GetInt("CLEngleski"));
        Run("tap ResetButton", "tap YesButton");
        Assert.False(Shown("AreYouSureDialog"));
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("CLEngleski"), PlayerPrefs.GetInt("CPEngleski")));
        Run("key Escape");
        Assert.True(Shown("MainScreen"));
    }

    [Fact]
    public void RateHidesItselfAndMovesPrivacyUpForGood()
    {
        // Rating hides the button and sets "NOS" to 4, which keeps the start-up rate dialog away.
        // It also moves privacy up to y -3.55; on a new visit the settings slider stays off.
        OpenSettings();
        Run("tap RateButton");
        Assert.False(Shown("RateButton"));
        Assert.Equal(("true", 4), (PlayerPrefs.GetString("RATED"), PlayerPrefs.GetInt("NOS")));
        Assert.Equal(-3.55f, Find("PrivacyButton").transform.localPosition.y, 3);
        Assert.Contains("RateGame()", AndroidJavaObject.Calls);
        Run("tap PrivacyButton");
        Assert.Contains("OpenURL(https://www.game-studio.example/privacy-policy-for-free-apps)", AndroidJavaObject.Calls);
        Run("tap SettingsBack", "tap SettingsButton");
        Assert.False(Shown("RateButton"));
        Assert.False(Get<SliderClicker2>("SettingsButtons").enabled);
    }

    [Fact]
    public void ShopFromSettingsReturnsToSettings()
    {
        // The shop opened by the button or the header returns to settings.
        OpenSettings();
        Run("tap SettingsShopButton");
        Assert.True(Shown("ShopScreen"));
        Run("tap ShopBack");
        Assert.True(Shown("SettingsScreen"));
        Run("tap SettingsShopFromHeader", "tap ShopBack");
        Assert.True(Shown("SettingsScreen"));
    }

    [Fact]
    public void OfferRowsAreLaidOutFromOffers()
    {
        // A '1' at OFFERS index 1 hides LikeOnFacebook. Rows step 1.15 down from 3.35: Twitter at
        // 3.35 - 1.15 = 2.2 and Viber at 3.35 - 8.05 = -4.7. With more offers done in "011110100",
        // the list fits and its slider is off.
        OpenShop("010000000");
        Assert.False(Shown("LikeOnFacebook"));
        Assert.Equal(3.35f - 1.15f, Find("FollowOnTwitter").transform.localPosition.y, 3);
        Assert.Equal(3.35f - 7 * 1.15f, Find("FollowViber").transform.localPosition.y, 3);
        Assert.True(Get<SliderClicker1>("ShopButtons").enabled);
        Run("tap ShopBack");
        OpenShop("011110100");
        Assert.False(Get<SliderClicker1>("ShopButtons").enabled);
    }

    [Fact]
    public void SocialOfferIsMarkedDoneAndPays80ASecondLater()
    {
        // The tap marks OFFERS index 2 at once but pays only a second later: 200 + 80 = 280.
        // InviteFriends pays nothing, and DefaultShare pays 80 more, giving 360. "CG" is read with
        // a default of 200 because it may still be unset.
        OpenShop();
        Run("tap FollowOnTwitter");
        Assert.Equal('1', PlayerPrefs.GetString("OFFERS")[2]);
        Assert.Contains("FollowTwitter()", AndroidJavaObject.Calls);
        Assert.Equal(200, PlayerPrefs.GetInt("CG", 200));
        Run("wait 1");
        Assert.Equal(280, PlayerPrefs.GetInt("CG"));
        Assert.Equal("+80", TextOf("MoreDiamondsText"));
        Assert.False(Shown("FollowOnTwitter"));
        Run("tap MoreDiamondsOk");
        Assert.False(Shown("MoreDiamondsDialog"));
        Assert.Equal("INVITE FRIENDS", TextOf("InviteFriendsLabel"));
        Run("tap InviteFriends", "wait 1");
        Assert.Contains("InviteFriends()", AndroidJavaObject.Calls);
        Assert.Equal(280, PlayerPrefs.GetInt("CG"));
        Run("tap DefaultShare", "wait 1", "tap MoreDiamondsExit");
        Assert.False(Shown("MoreDiamondsDialog"));
        Assert.Equal(360, PlayerPrefs.GetInt("CG"));
    }

    [Fact]
    public void VideoAndAndroidRewardsPay()
    {
        // A skipped video pays nothing. A watched one pays 100 (200 becomes 300), and a "rewarded"
        // ShopReward pays 80 (380), marks OFFERS index 6 and hides InviteFriends.
        OpenShop();
        Run("tap WatchVideo");
        Assert.Contains("ShowVideoAds()", AndroidJavaObject.Calls);
        Run("send ShopScreen RewardVideoWatched skipped");
        Assert.False(Shown("MoreDiamondsDialog"));
        Run("send ShopScreen RewardVideoWatched watched");
        Assert.Equal(("+100", 300), (TextOf("MoreDiamondsText"), PlayerPrefs.GetInt("CG")));
        Run("tap MoreDiamondsOk", "send ShopScreen ShopReward rewarded");
        Assert.Equal(380, PlayerPrefs.GetInt("CG"));
        Assert.False(Shown("InviteFriends"));
        Assert.Equal('1', PlayerPrefs.GetString("OFFERS")[6]);
    }

    [Fact]
    public void ShareOptionsShowTheRowsOfInstalledAppsNotDoneYet()
    {
        // Share options sent before the shop opens decide which app rows show; Tweet stays hidden,
        // and the saved "OFFERS" is not rewritten.
        Start(Scenes.World, () => { PlayerPrefs.SetInt("UPDATE", 1); PlayerPrefs.SetString("OFFERS", "000100000"); });
        Run("send AlwaysActiveScript SetShareOptions com.twitter.android#com.viber.voip");
        Run("tap ShopButton");
        Assert.True(Shown("FollowOnTwitter") && Shown("FollowViber"));
        Assert.False(Shown("Tweet"));
        Assert.Equal("000100000", PlayerPrefs.GetString("OFFERS"));
    }

    [Fact]
    public void DragListsMoveWithinTheirLimitsAndTapsStillReachTheirButtons()
    {
        // The clone at x 20 checks that a drag moves only the list it starts on. Dragging up is
        // clamped at y 2.5 and dragging down at 0, and a tap after dragging still reaches its
        // button.
        OpenShop();
        GameObject otherList = Object.Instantiate(Find("ShopButtons"));
        otherList.transform.localPosition = new Vector3(20, 0, 0);
        Run("drag WatchVideo 0 600", "wait 3");
        float y = Find("ShopButtons").transform.localPosition.y;
        Assert.InRange(y, 0.5f, 2.5f);
        Assert.Equal(new Vector3(20, 0, 0), otherList.transform.localPosition);
        Run("drag FollowViber 0 1500", "wait 3");
        Assert.Equal(2.5f, Find("ShopButtons").transform.localPosition.y, 2);
        Run("drag FollowViber 0 -3000", "wait 3");
        Assert.Equal(0, Find("ShopButtons").transform.localPosition.y, 2);
        Run("tap DefaultShare");
        Assert.Contains("DefShare()", AndroidJavaObject.Calls);

        // The settings list is clamped at y 1.1. A drag starting on MusicButton does not toggle
        // music, while a tap does.
        Run("tap ShopBack", "wait 1", "tap SettingsButton", "drag MusicButton 0 600", "wait 3");
        Assert.Equal(1.1f, Find("SettingsButtons").transform.localPosition.y, 2);
        Assert.Equal("true", PlayerPrefs.GetString("music", "true"));
        Run("tap MusicButton");
        Assert.Equal("false", PlayerPrefs.GetString("music"));
    }
}
