/*
 * Drives the main scene's shop, next-game screen, tutorial dialogs and animal animations through
 * GameTest. Start opens a scene with an optional setup action, and Run replays command strings
 * such as click, tap, wait, key, send, android and online. The asserts read saved prefs, on-screen
 * texts, which objects are shown, the Android calls made and the URLs opened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Canvas shop (ShopController, VideoAdsController), next-game screen and the small canvas helpers.</summary>
public class CanvasShopTests : GameTest
{
    /// <summary>
    /// The setup writes TUTA as 1 before the caller's action, so a test's own setup can add prefs
    /// or overwrite it. After a 0.1-second wait the shop is opened from MainShop.
    /// </summary>
    void OpenShop(System.Action before = null)
    {
        Start(Scenes.Main, () => { PlayerPrefs.SetInt("TUTA", 1); before?.Invoke(); });
        Run("wait 0.1", "click MainShop");
    }

    /// <summary>
    /// Diamonds start at 200. The Twitter follow saves its key and opens the link at once, but the
    /// 80 lands only after the one-second wait, giving 280 with a +80 dialog.
    /// </summary>
    [Fact]
    public void OffersSaveTheirKeyAndPay80ASecondLater()
    {
        OpenShop();
        Assert.Equal("200", TextOf("ShopDiamonds"));
        Assert.Equal("FOLLOW ON TWITTER", TextOf("ShopFollowOnTwitterLabel"));
        Run("click ShopFollowOnTwitter");
        Assert.True(PlayerPrefs.HasKey("FollowTwitter"));
        Assert.Contains(CommunicationController.TweeterLink, Application.OpenedUrls);
        Run("wait 1");
        Assert.Equal((280, "+80", "280"), (PlayerPrefs.GetInt("CG"), TextOf("RewardDialogText"), TextOf("ShopDiamonds")));
        Assert.False(Shown("ShopFollowOnTwitterRow"));
        // Three more 80-diamond offers follow: 280 + 3 × 80 = 520 in CG.
        Run("click RewardDialogOk", "click ShopFollowOnVK", "click ShopFollowOnViber", "click ShopShareApp", "wait 1");
        Assert.Equal(520, PlayerPrefs.GetInt("CG"));
        Assert.Contains("FollowVk()", AndroidJavaObject.Calls);
        Assert.Contains("DefaultShare(I am playing the riddle game, join me!)", AndroidJavaObject.Calls);
        Run("click ShopBack", "click MainShop");
        Assert.False(Shown("ShopFollowOnVKRow") || Shown("ShopShareAppRow"));
    }

    /// <summary>
    /// Without the Facebook package in the share options the click only toasts. Once
    /// SetShareOptions names it, sharing goes through, yet neither Facebook offer pays; they only
    /// hide their rows, also on the next visit.
    /// </summary>
    [Fact]
    public void FacebookOffersOnlyHideTheirRowAndAreNotShownAgain()
    {
        OpenShop();
        Run("click ShopShareOnFacebook");
        Assert.Contains("ToastMessage(Facebook not found)", AndroidJavaObject.Calls);
        Run("send CommunicationController SetShareOptions com.facebook.katana", "click ShopShareOnFacebook", "click ShopLikeOnFacebook", "wait 1");
        Assert.Contains("ShareAppOnFacebook(I am playing the riddle game, join me!)", AndroidJavaObject.Calls);
        // The default of 200 lets this pass whether CG was never written or still holds 200, so
        // either way nothing was paid.
        Assert.Equal(200, PlayerPrefs.GetInt("CG", 200));
        Assert.False(Shown("RewardDialog") || Shown("ShopShareOnFacebookRow") || Shown("ShopLikeOnFacebookRow"));
        Run("click ShopBack", "click MainShop");
        Assert.False(Shown("ShopShareOnFacebookRow") || Shown("ShopLikeOnFacebookRow"));
    }

    [Fact]
    public void OfflineOrAMissingAppGivesTheToast()
    {
        OpenShop();
        Run("click ShopTweet");
        Assert.Contains("ToastMessage(Twitter not found)", AndroidJavaObject.Calls);
        // SetShareOptions takes a '#'-separated list of package names. With Twitter's listed, the
        // tweet pays 80 (200 to 280).
        Run("send CommunicationController SetShareOptions com.twitter.android#com.viber.voip", "click ShopTweet", "wait 1");
        Assert.Contains("ShareAppOnTweeter(I am playing the riddle game, join me!)", AndroidJavaObject.Calls);
        Assert.Equal(280, PlayerPrefs.GetInt("CG"));
        // With the network off, both the VK follow and the video only toast, so two toasts appear
        // and FollowVk stays unsaved.
        Run("online no", "click ShopFollowOnVK", "click ShopWatchVideo");
        Assert.Equal(2, AndroidJavaObject.Calls.FindAll(c => c == "ToastMessage(No internet connection)").Count);
        Assert.False(PlayerPrefs.HasKey("FollowVk"));
    }

    /// <summary>
    /// With no video ready the click only toasts. Once CheckVideoAds answers true and the shop is
    /// reopened, the click shows the ad and stops the music, and RewardVideoWatched pays 100 (200
    /// to 300) while the row stays.
    /// </summary>
    [Fact]
    public void WatchedVideoPays100AndTheRowStays()
    {
        OpenShop();
        Run("click ShopWatchVideo");
        Assert.Contains("ToastMessage(No video available right now)", AndroidJavaObject.Calls);
        Run("android CheckVideoAds true", "click ShopBack", "click MainShop", "click ShopWatchVideo");
        Assert.Contains("ShowVideoAds()", AndroidJavaObject.Calls);
        Assert.True(Logged("Sound: Music stop"));
        Run("send VideoAdsController RewardVideoWatched watched", "wait 1");
        Assert.Equal((300, "+100"), (PlayerPrefs.GetInt("CG"), TextOf("RewardDialogText")));
        Assert.True(Shown("ShopWatchVideoRow"));
    }

    /// <summary>
    /// Row width shrinks as the height-to-width ratio grows: about 1.33 gives 550, about 1.78 gives
    /// 480 and exactly 2 gives 450.
    /// </summary>
    [Theory]
    [InlineData(1080, 2160, 450)]
    [InlineData(1080, 1920, 480)]
    [InlineData(1536, 2048, 550)]
    public void RowWidthsFollowTheScreenAspect(int width, int height, float rowWidth)
    {
        Start(Scenes.Main, () => Screen.SetResolution(width, height, true));
        Run("click MainShop");
        Assert.Equal(rowWidth, ((RectTransform)Find("ShopTweetRow").transform).sizeDelta.x);
    }

    /// <summary>
    /// ShopBack returns to whichever screen opened the shop: the main screen, the progress screen
    /// (left here with Escape) or gameplay.
    /// </summary>
    [Fact]
    public void ShopReturnsToWhereItWasOpenedFrom()
    {
        OpenShop();
        Run("click ShopBack");
        Assert.True(Shown("MainScreen"));
        Run("click MainPlay", "click ProgressShop", "key Escape");
        Assert.True(Shown("ProgressScreen"));
        Run("click level0", "tap GameShop", "click ShopBack");
        Assert.True(Shown("GamePlayScreen"));
    }

    /// <summary>
    /// The screen is switched on directly through the first ScreenController. Install opens the
    /// store page, and Back goes to the progress screen, not the main screen.
    /// </summary>
    [Fact]
    public void NextGameScreenPromotesTheNextGame()
    {
        Start(Scenes.Main);
        Run("wait 0.1");
        Object.FindObjectsOfType<ScreenController>()[0].GamePlayScreen.GetComponent<GamePlayMainScript>().nextRiddleGameScreen.SetActive(true);
        Run("wait 0.1");
        Assert.Equal("Try our next riddle game, Riddles and Answers 2!", TextOf("NextGamePromo"));
        Run("click NextGameInstall", "click NextGameBack");
        Assert.Contains("https://play.google.com/store/apps/details?id=com.riddlesandanswers.adivinhaserespostas", Application.OpenedUrls);
        Assert.True(Shown("ProgressScreen") && !Shown("NextGameScreen") && !Shown("MainScreen"));
    }

    /// <summary>
    /// Both values follow the height-to-width ratio: 2.0 gives x -40, about 1.78 gives -95, about
    /// 1.33 gives -175 with scale 1.2, and 2.5 gives 0.
    /// </summary>
    [Theory]
    [InlineData(1080, 2160, -40, 1)]
    [InlineData(1080, 1920, -95, 1)]
    [InlineData(1536, 2048, -175, 1.2f)]
    [InlineData(720, 1800, 0, 1)]
    public void TutorialDialogsArePlacedByScreenAspect(int width, int height, float x, float scale)
    {
        Start(Scenes.Main, () => { Screen.SetResolution(width, height, true); PlayerPrefs.SetInt("TUTA", 1); });
        Run("click MainPlay", "click level0");
        Assert.Equal(x, Find("TutorialDialog3").transform.localPosition.x);
        Assert.Equal(scale, Find("TutorialDialog6").transform.localScale.x);
    }

    /// <summary>
    /// The waits add up: the stag's eyes hide by 5.2 seconds and return by 5.7. At 12.7 the stag's
    /// animator runs and the bear's is off, and by 22.7 they have swapped.
    /// </summary>
    [Fact]
    public void AnimalsBlinkAndSwitchTheirAnimators()
    {
        Start(Scenes.Main);
        Animator stag = Get<Animator>("StagEyes"), bear = Get<Animator>("BearEyes");
        Run("wait 5.2");
        Assert.False(Shown("StagEyes"));
        Run("wait 0.5");
        Assert.True(Shown("StagEyes"));
        Run("wait 7");
        Assert.True(stag.enabled);
        Assert.False(bear.enabled);
        Run("wait 10");
        Assert.True(bear.enabled);
        Assert.False(stag.enabled);
    }
}
