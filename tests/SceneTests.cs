using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Each scene loads and starts with no error, its first screen shown.</summary>
public class SceneTests : GameTest
{
    [Fact]
    public void LoadingSceneGoesOnToTheMainMenu()
    {
        Start(Scenes.Loading);
        Run("wait 4", "click ContinueButton", "wait 1");
        Assert.Equal(Scenes.Main, SceneManager.GetActiveScene().name);
        Assert.Equal("PLAY", TextOf("MainPlayLabel"));
        Assert.Equal("SETTINGS", TextOf("MainSettingsLabel"));
    }

    [Fact]
    public void WorldSceneStartsOnItsMainMenu()
    {
        Start(Scenes.World);
        Run("wait 1");
        Assert.Equal("PLAY", TextOf("PlayButtonLabel"));
        Assert.False(Shown("ProgressScreen"));
    }

    [Fact]
    public void ExamplesSceneShowsItsCells()
    {
        Start(Scenes.Examples);
        Assert.Equal(20, Find("Example01Cells").transform.childCount);
    }
}
