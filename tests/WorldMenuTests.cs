/*
 * Tests for the World main menu, startup checks and the back key. Each opens the scene with
 * optional PlayerPrefs seeds and checks which objects are shown, the
 * AlwaysActiveScript.showedScreenOrDialog flags, logged Play Games calls and
 * AndroidJavaObject.Calls.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>World-space main menu (MainScreenScript) and back key (AlwaysActiveScript).</summary>
public class WorldMenuTests : GameTest
{
    [Fact]
    public void MenuButtonsOpenTheirScreensAndCallTheServices()
    {
        // Flag 1 is set while ProgressScreen is open, and Escape leads back to the menu from each
        // screen. Achievements and leaderboards are only logged, while More games calls Android.
        Start(Scenes.World, () => PlayGamesPlatform.SignedInAccount = "a");
        Run("tap PlayButton");
        Assert.True(Shown("ProgressScreen"));
        Assert.False(Shown("MainScreen"));
        Assert.True(AlwaysActiveScript.showedScreenOrDialog[1]);
        Run("key Escape", "tap SettingsButton");
        Assert.True(Shown("SettingsScreen"));
        Run("key Escape", "tap ShopButton");
        Assert.True(Shown("ShopScreen"));
        Run("tap ShopBack");
        Assert.True(Shown("MainScreen"));
        Run("tap AchievementsButton", "tap LeaderboardsButton", "tap MoreGamesButton");
        Assert.True(Logged("Play Games achievements"));
        Assert.True(Logged("Play Games leaderboard LEADERBOARD_ID_PLACEHOLDER"));
        Assert.Contains("MoreGames()", AndroidJavaObject.Calls);
    }

    [Theory]
    [InlineData(Scenes.World)]
    [InlineData(Scenes.Main)]
    public void MusicIsStoppedAtStartWhenOff(string scene)
    {
        // With "music" saved as "false", the Music source is not playing in either scene.
        Start(scene, () => PlayerPrefs.SetString("music", "false"));
        Assert.False(Get<AudioSource>("Music").isPlaying);
    }

    /// <summary>
    /// "NOS" counts starts and stops at 4: 2 becomes 3 with no dialog, 3 becomes 4 and shows the
    /// rate dialog, and 4 stays 4 with no dialog.
    /// </summary>
    [Theory]
    [InlineData(2, false, 3)]
    [InlineData(3, true, 4)]
    [InlineData(4, false, 4)]
    public void RateDialogShowsOnTheFourthStartOnly(int starts, bool shown, int after)
    {
        Start(Scenes.World, () => PlayerPrefs.SetInt("NOS", starts));
        Assert.Equal(shown, Shown("RateDialog"));
        Assert.Equal(after, PlayerPrefs.GetInt("NOS"));
    }

    [Fact]
    public void BackClosesTheRateDialogBeforeAskingToExit()
    {
        // With the rate dialog open, the first Escape only closes it; the second asks to exit.
        Start(Scenes.World, () => PlayerPrefs.SetInt("NOS", 3));
        Run("key Escape");
        Assert.False(Shown("RateDialog") || Shown("ExitDialog"));
        Run("key Escape");
        Assert.True(Shown("ExitDialog"));
    }

    [Fact]
    public void BannerDividerFollowsTheAndroidSide()
    {
        Start(Scenes.World);
        // BananerChecked true flattens the divider (y scale 0) and asks Android for coordinates. A
        // reply of 192 puts it at local y -4, and false hides it.
        Run("send MainScreen BananerChecked true");
        Assert.Equal(0, Find("BannerDivider").transform.localScale.y);
        Assert.Contains("getCoordiantes()", AndroidJavaObject.Calls);
        Run("send MainScreen CoordinatesFromAndro 192");
        Assert.Equal(-4f, Find("BannerDivider").transform.localPosition.y, 3);
        Run("send MainScreen BananerChecked false");
        Assert.False(Shown("BannerDivider"));
    }

    [Fact]
    public void BackKeyGoesWhereEachFlagSays()
    {
        // Setting "TUTA" and flag 2 by hand marks the game screen as the open one, so Escape
        // returns to the level select and resets the title to "Riddle". From settings, Escape
        // closes the language screen and the reset dialog, brings the shop back to settings, and
        // shows the banner again on returning to the menu.
        Start(Scenes.World);
        Run("key Escape");
        Assert.True(Shown("ExitDialog"));
        Run("key Escape");
        Assert.False(Shown("ExitDialog"));
        Run("tap PlayButton", "tap 1(Clone)");
        TextMesh title = Get<TextMesh>("RiddleTitle");
        Run("tap Tutorial1Button");
        PlayerPrefs.SetInt("TUTA", 1);
        AlwaysActiveScript.showedScreenOrDialog[2] = true;
        Run("key Escape");
        Assert.True(Shown("ProgressScreen"));
        Assert.Equal("Riddle", title.text);
        Run("key Escape");
        Assert.True(Shown("MainScreen"));
        Run("tap SettingsButton", "tap LanguageButton");
        Assert.True(Shown("LanguageScreen"));
        Run("key Escape");
        Assert.False(Shown("LanguageScreen"));
        Run("tap ResetButton", "key Escape");
        Assert.False(Shown("AreYouSureDialog"));
        Run("tap SettingsShopButton", "key Escape");
        Assert.True(Shown("SettingsScreen"));
        Run("key Escape");
        Assert.True(Shown("MainScreen"));
        Assert.Contains("PrikaziBaner()", AndroidJavaObject.Calls);
    }

    [Fact]
    public void BackKeyLeavesTheShopAndItsDialogForTheirOrigin()
    {
        // A ShopReward of "none" opens MoreDiamondsDialog and sets flag 9. Escape closes only the
        // dialog first, and the shop returns to whichever screen opened it.
        Start(Scenes.World, () => PlayerPrefs.SetInt("TUTA", 1));
        Run("tap ShopButton", "send ShopScreen ShopReward none");
        Assert.True(AlwaysActiveScript.showedScreenOrDialog[9]);
        Run("key Escape");
        Assert.False(Shown("MoreDiamondsDialog"));
        Assert.True(Shown("ShopScreen"));
        Run("key Escape");
        Assert.True(Shown("MainScreen"));
        Run("tap PlayButton", "tap ProgressShopFromHeader", "key Escape");
        Assert.True(Shown("ProgressScreen"));
        Run("tap 1(Clone)", "tap GameShop", "key Escape");
        Assert.True(Shown("GamePlayScreen"));
    }

    [Fact]
    public void TextLayerSetsSortingLayerAndOrder()
    {
        // TextLayer1 puts the riddle text, key labels and slot letters on layer "Default" with
        // order 1. RefreshText sets the order back after it was changed.
        Start(Scenes.World, () => PlayerPrefs.SetInt("TUTA", 1));
        Run("tap PlayButton", "tap 1(Clone)", "wait 0.1");
        Renderer riddle = Get<Renderer>("RiddleText");
        Assert.Equal(("Default", 1), (riddle.sortingLayerName, riddle.sortingOrder));
        Assert.Equal(1, Find("Key0").transform.GetChild(4).GetComponent<Renderer>().sortingOrder);
        Assert.Equal(1, Find("Letters").transform.GetChild(0).GetChild(2).GetComponent<Renderer>().sortingOrder);
        riddle.sortingOrder = 0;
        Get<TextLayer1>("RiddleText").RefreshText();
        Assert.Equal(1, riddle.sortingOrder);
    }
}
