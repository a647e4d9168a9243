/*
 * Tests for the Loading scene and the Main scene parts: the loading bar and Continue timing, the
 * full-screen native ad fed through AdLoader.Fill or the "ad" command, language from Android,
 * Localization, Play Games sign-in through GPlaySkripta, and screenshots. Results are read from
 * PlayerPrefs, AndroidJavaObject.Calls, Engine.Output lines and the active scene name.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Loading scene, texts, full-screen native ad, Play Games and screenshots.</summary>
public class LoadingTests : GameTest
{
    /// <summary>
    /// The background is one of the LoadingBackground sprites other than LoadingBackground4. At 1.5
    /// s the bar's x scale is between 15 and 30, and by 3.5 s Continue has replaced the loader.
    /// </summary>
    [Fact]
    public void BarGrowsThenContinueShows()
    {
        Start(Scenes.Loading);
        Assert.StartsWith("LoadingBackground", Get<SpriteRenderer>("LoadingBackground").sprite.name);
        Assert.NotEqual("LoadingBackground4", Get<SpriteRenderer>("LoadingBackground").sprite.name);
        Run("wait 1.5");
        Assert.InRange(Find("LoaderBar").transform.localScale.x, 15, 30);
        Assert.False(Shown("ContinueButton"));
        Run("wait 2");
        Assert.True(Shown("ContinueButton"));
        Assert.False(Shown("LoaderHolder"));
    }

    [Fact]
    public void ContinueShowsALoadedFullScreenAdFirstWhenOnline()
    {
        // The ad fill is set before load, so the ad is loaded with these three texts and shown
        // before Main.
        Start(Scenes.Loading, () => GoogleMobileAds.Api.AdLoader.Fill = new[] { "Big ad", "Its body", "Get it" });
        Run("wait 3.5");
        NativeAdFullScreenController ad = Get<NativeAdFullScreenController>("NativeAdFullScreen");
        Assert.Equal(("Big ad", "Its body", "Get it"), (ad.headline.text, ad.descriptionLine.text, ad.CalltoActionGameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text));
        Assert.Equal("ad icon", ad.nativeAdIcon.sprite.name);
        // With an ad ready, Continue opens NativeAdPanel and the scene stays Loading. Only
        // TapToContinue reports to Android and moves on to Main.
        Run("click ContinueButton");
        Assert.True(Shown("NativeAdPanel"));
        Assert.Equal(Scenes.Loading, SceneManager.GetActiveScene().name);
        Run("click TapToContinue", "wait 0.1");
        Assert.Contains("ClickedOnTapToContinueUnity()", AndroidJavaObject.Calls);
        Assert.Equal(Scenes.Main, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// "yes" means online with no fill, so no ad is loaded. "no" means offline with a fill, so the
    /// ad is not used. Both go straight to Main, where only one CommunicationController exists
    /// after the scene change.
    /// </summary>
    [Theory]
    [InlineData("yes")]
    [InlineData("no")]
    public void ContinueWithoutALoadedAdOrOfflineGoesOnAtOnce(string online)
    {
        Start(Scenes.Loading, () => { if (online == "no") GoogleMobileAds.Api.AdLoader.Fill = new[] { "Big ad", "Its body", "Get it" }; });
        Run("online " + online, "wait 3.5", "click ContinueButton", "wait 0.1");
        Assert.Equal(Scenes.Main, SceneManager.GetActiveScene().name);
        Assert.Single(Object.FindObjectsOfType<CommunicationController>());
    }

    /// <summary>
    /// With no fill, exactly one failure is logged by 2.9 s. An ad arriving through the "ad"
    /// command stops any further failure log. Tapping the headline reports the click, and Main is
    /// active between 0.9 s and 1.1 s after that tap.
    /// </summary>
    [Fact]
    public void FailedAdRetriesEveryThreeSecondsAndATapOnTheAdReportsTheClick()
    {
        Start(Scenes.Loading);
        Run("wait 2.9");
        Assert.Equal(1, Count("NATIVE AD ---> HandleOnAdFailedToLoad: No fill"));
        Run("ad Big ad|Its body|Get it", "wait 0.2");
        Assert.Equal(1, Count("NATIVE AD ---> HandleOnAdFailedToLoad: No fill"));
        Run("wait 3", "click ContinueButton", "tap AdHeadline", "wait 0.9");
        Assert.True(Shown("NativeAdPanel"));
        Run("wait 0.2");
        Assert.Contains("NativeInterstitialClicked(LoadingScene)", AndroidJavaObject.Calls);
        Assert.Equal(Scenes.Main, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FirstLaunchLanguageFromTheAndroidSideIsStoredOnce()
    {
        // Language index 13 stores "Romanian" and FLAG 13 and is echoed back to Android. A second
        // message with 2 leaves the stored language unchanged.
        Start(Scenes.Loading);
        Run("send Loader SetLanguageLoader 13");
        Assert.Equal(("Romanian", 13), (PlayerPrefs.GetString("language"), PlayerPrefs.GetInt("FLAG")));
        Assert.Contains("VratiJezikAndroidu(13)", AndroidJavaObject.Calls);
        Run("send Loader SetLanguageLoader 2");
        Assert.Equal("Romanian", PlayerPrefs.GetString("language"));
    }

    [Fact]
    public void LocalizationSetsTextScaleAndShadowAndStepsThroughLanguages()
    {
        // Each label has a shadow child with the same text at local y -0.02.
        // ChangeLanguageByIndex(3) changes the label and the shadow together without adding a
        // second shadow child.
        Start(Scenes.Main);
        Run("wait 0.1");
        Localization loc = Get<Localization>("Localization");
        Text play = Get<Text>("MainPlayLabel");
        Assert.Equal(("PLAY", "PLAY"), (play.text, play.transform.GetChild(0).GetComponent<Text>().text));
        Assert.Equal(-0.02f, play.transform.GetChild(0).localPosition.y, 3);
        loc.ChangeLanguageByIndex(3);
        Assert.Equal(("ИГРАТЬ", "ИГРАТЬ"), (play.text, play.transform.GetChild(0).GetComponent<Text>().text));
        Assert.Equal(1, play.transform.childCount);
        // Two J key presses step the language until it is Spanish.
        Run("key J", "key J");
        Assert.Equal("Spanish", PlayerPrefs.GetString("language"));
        // A Texts entry with xmlIndex 10 on the play label gives it an x scale of 0.8 after
        // ChangeLanguage runs twice.
        loc.texts.Add(new Localization.Texts { textTransform = play.transform, xmlIndex = 10 });
        loc.ChangeLanguage("Engleski");
        loc.ChangeLanguage("Engleski");
        Assert.Equal(0.8f, play.transform.localScale.x, 3);
        Assert.Equal(("Special text 1", "Special text 2", "MUSIC ON"), (loc.getTextSpecial(), loc.getTextSpecial2(), loc.GetText2(42)));
    }

    [Fact]
    public void EclipseLanguageActsOncePerInstallAndUnknownGivesEnglish()
    {
        // The first ChangeLanguageECL call acts, and an unknown name gives "Engleski". A second
        // call is ignored until the "language_eclipse" key is deleted, after which "Dutch" is
        // stored with index 8.
        Start(Scenes.Main);
        Localization loc = Get<Localization>("Localization");
        loc.ChangeLanguageECL("Klingon");
        Assert.Equal("Engleski", PlayerPrefs.GetString("language"));
        loc.ChangeLanguageECL("Dutch");
        Assert.Equal("Engleski", PlayerPrefs.GetString("language"));
        PlayerPrefs.DeleteKey("language_eclipse");
        loc.ChangeLanguageECL("Dutch");
        Assert.Equal(("Dutch", 8), (PlayerPrefs.GetString("language"), PlayerPrefs.GetInt("setovan_indeks_jezik_a")));
    }

    [Fact]
    public void PlayGamesSignsInOnTheFirstRunAndReportsOnlyWhenSignedIn()
    {
        // While signed in, unlocks and scores reach PlayGamesPlatform.Instance; an unlock is
        // recorded as 100. After IzlogujSe, neither the unlock nor the progress call is recorded,
        // but the leaderboard still shows the 70 published earlier.
        Start(Scenes.Main, () => PlayGamesPlatform.SignedInAccount = "a");
        Run("wait 0.1");
        GPlaySkripta gps = Get<GPlaySkripta>("GPlaySkripta");
        Assert.True(gps.JelLogovan());
        Assert.True(PlayerPrefs.HasKey("LogovanSaGoogle"));
        gps.OtkljucajAch(2);
        gps.PublishScore(0, 70);
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_PLACEHOLDER_2"]);
        gps.IzlogujSe();
        Assert.False(gps.JelLogovan() || PlayerPrefs.HasKey("LogovanSaGoogle"));
        gps.OtkljucajAch(4);
        gps.PodesiProgress(1, 5);
        Assert.False(PlayGamesPlatform.Instance.Achievements.ContainsKey("ACHIEVEMENT_ID_PLACEHOLDER_4"));
        Assert.Empty(PlayGamesPlatform.Instance.Increments);
        gps.ShowLeaderBoard(0);
        Assert.True(Logged("Play Games leaderboard LEADERBOARD_ID_PLACEHOLDER: 70"));
    }

    [Fact]
    public void FailedSignInPollsTenTimesAndALateSignInCounts()
    {
        // With no account, 6 s of polling logs one sign-in failure and stores no "LogovanSaGoogle"
        // key. After LogujSe(false), an account appearing 1.2 s later is picked up within 0.6 s
        // and logged once.
        Start(Scenes.Main);
        Run("wait 6");
        Assert.Equal(1, Count("greska u logovanju"));
        Assert.False(PlayerPrefs.HasKey("LogovanSaGoogle"));
        Engine.Output.Clear();
        Get<GPlaySkripta>("GPlaySkripta").LogujSe(false);
        Run("wait 1.2", "signin yes", "wait 0.6");
        Assert.True(PlayerPrefs.HasKey("LogovanSaGoogle"));
        Assert.Equal(1, Count("logovao se konacno"));
    }

    [Fact]
    public void SignInAgainWhenSignedInBefore()
    {
        // With a "LogovanSaGoogle" key from before, the game signs in on start. The second Start
        // deletes that key and does not sign in, even with an account available.
        Start(Scenes.Main, () => { PlayerPrefs.SetInt("Sesija", 3); PlayerPrefs.SetString("LogujSePrviPut", "aaa"); PlayerPrefs.SetString("LogovanSaGoogle", "aaa"); PlayGamesPlatform.SignedInAccount = "a"; });
        Run("wait 0.1");
        Assert.True(Get<GPlaySkripta>("GPlaySkripta").JelLogovan());
        Start(Scenes.Main, () => { PlayerPrefs.DeleteKey("LogovanSaGoogle"); PlayGamesPlatform.SignedInAccount = "a"; });
        Run("wait 0.1");
        Assert.False(Get<GPlaySkripta>("GPlaySkripta").JelLogovan());
    }

    [Fact]
    public void ScreenShotKeepsOneInstanceAndWritesAPng()
    {
        // Key S writes one file into the "Screen" folder, starting with the PNG signature and with
        // no ':' in its name. Loading the Loading scene again after Main still leaves one
        // ScreenShot object.
        Start(Scenes.Loading);
        Run("key S");
        string png = Directory.GetFiles(Path.Combine(data, "Screen")).Single();
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        Assert.DoesNotContain(":", Path.GetFileName(png));
        Run("wait 3.5", "click ContinueButton", "wait 0.1");
        Engine.LoadSceneNow(Scenes.Loading);
        Run("wait 0.1");
        Assert.Single(Object.FindObjectsOfType<ScreenShot>());
    }
}
