/*
 * Smoke tests that each scene loads and shows its first screen. One test instead runs the
 * Program.Main entry point, feeding it commands through Console input.
 */
using System;
using System.IO;
using System.Reflection;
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
    public void PlayerRunsTheFirstFramesBeforeTheFirstCommand()
    {
        Start(Scenes.Main);
        // The data folder variable and the one-line Console input are set only for this call and
        // restored in finally, so later tests see the normal console. Main is found by reflection
        // because it is not public.
        Environment.SetEnvironmentVariable("RIDDLE_DATA", data);
        TextReader input = Console.In;
        Console.SetIn(new StringReader("click MainSettings"));
        try { typeof(Host).Assembly.GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { Scenes.Main } }); }
        finally { Console.SetIn(input); Environment.SetEnvironmentVariable("RIDDLE_DATA", null); }
        Assert.Equal("MUSIC ON", TextOf("SettingsMusicLabel"));
    }

    [Fact]
    public void ExamplesSceneShowsItsCells()
    {
        Start(Scenes.Examples);
        // The Examples scene builds 20 cells.
        Assert.Equal(20, Find("Example01Cells").transform.childCount);
    }
}
