/*
 * Level select tests. Open seeds progress, page and the tutorial flag, then taps Play. LevelSprite
 * and DotSprite read the sprite on the first child of a level or a page dot, by 0-based child
 * index.
 */
using UnityEngine;
using Xunit;

/// <summary>World-space level select (PlaceLevelsScript, ProgressScript).</summary>
public class WorldLevelTests : GameTest
{
    void Open(int currentLevel = 0, int currentPage = 0)
    {
        Start(Scenes.World, () =>
        {
            PlayerPrefs.SetInt("CLEngleski", currentLevel);
            PlayerPrefs.SetInt("CPEngleski", currentPage);
            PlayerPrefs.SetInt("TUTA", 1);
        });
        Run("tap PlayButton");
    }

    static Sprite LevelSprite(int level) => Find("LevelParentHolder").transform.GetChild(level).GetChild(0).GetComponent<SpriteRenderer>().sprite;
    static string DotSprite(int page) => Find("PageParent").transform.GetChild(page).GetChild(0).GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>
    /// 26 levels make 2 pages of 24. With current level 3, child 2 is finished, child 3 active and
    /// child 4 locked. 24(Clone) closes page one and 25(Clone) opens page two.
    /// </summary>
    [Fact]
    public void LevelsAreLaidOutInPagesOf24WithFinishedCurrentAndLockedOnes()
    {
        Open(currentLevel: 3);
        Assert.Equal(26, Find("LevelParentHolder").transform.childCount);
        Assert.Equal(2, Find("PageParent").transform.childCount);
        Assert.Equal("FinishedLevel", LevelSprite(2).name);
        Assert.Equal("ActiveLevel", LevelSprite(3).name);
        Assert.Equal("InactiveLevel", LevelSprite(4).name);
        Assert.Equal(new Vector3(2.1f, -2.85f, 0), Find("24(Clone)").transform.position);
        Assert.Equal(new Vector3(6.05f, 3.15f, 0), Find("25(Clone)").transform.position);
        Assert.Equal("CurrentPage", DotSprite(0));
    }

    [Fact]
    public void SavedPageIsShown()
    {
        Open(currentLevel: 25, currentPage: 1);
        // Page 1 places the level holder at x -8, so each page is 8 units wide.
        Assert.Equal(-8, Find("LevelParentHolder").transform.localPosition.x);
        Assert.Equal("CurrentPage", DotSprite(1));
        Assert.Equal("NotCurrentPage", DotSprite(0));
    }

    /// <summary>
    /// GoRight moves to page 1 and stops at the last page. A 700-pixel drag changes page but a
    /// 300-pixel drag does not, and GoLeft or a tap near the dots does nothing on page 0. A drag
    /// right straight after GoRight does not undo the move.
    /// </summary>
    [Fact]
    public void ArrowsAndSwipesChangePageAndItsDot()
    {
        Open();
        Run("tap GoRight", "wait 1.2");
        Assert.Equal(-8, Find("LevelParentHolder").transform.localPosition.x);
        Assert.Equal("CurrentPage", DotSprite(1));
        Run("tap GoRight", "wait 1.2");
        Assert.Equal(-8, Find("LevelParentHolder").transform.localPosition.x);
        Run("drag ProgressBackground 700 0", "wait 1.2");
        Assert.Equal(0, Find("LevelParentHolder").transform.localPosition.x);
        Assert.Equal("CurrentPage", DotSprite(0));
        Run("drag ProgressBackground -300 0", "wait 1.2");
        Assert.Equal(0, Find("LevelParentHolder").transform.localPosition.x);
        Run("drag ProgressBackground -700 0", "wait 1.2", "tap GoLeft", "wait 1.2");
        Assert.Equal(0, Find("LevelParentHolder").transform.localPosition.x);
        Assert.Equal("NotCurrentPage", DotSprite(1));
        Run("tap GoLeft");
        Host.TapAt(Camera.main.WorldToScreenPoint(new Vector3(0.5f, -4.4f, 0)));
        Assert.Equal(0, Find("LevelParentHolder").transform.localPosition.x);
        Run("tap GoRight", "drag ProgressBackground 700 0", "wait 1.2");
        Assert.Equal(-8, Find("LevelParentHolder").transform.localPosition.x);
        Assert.Equal("CurrentPage", DotSprite(1));
    }

    /// <summary>
    /// A locked level only plays the locked sound. Level 1 opens riddle index 0 titled "Riddle #1".
    /// </summary>
    [Fact]
    public void OpenLevelStartsItsRiddleAndLockedOnePlaysTheLockedSound()
    {
        Open(currentLevel: 1);
        Run("tap 3(Clone)");
        Assert.True(Logged("Sound: Locked play"));
        Assert.True(Shown("ProgressScreen"));
        Run("tap 1(Clone)");
        Assert.True(Shown("GamePlayScreen"));
        Assert.Equal(0, GamePlayMainScript.riddleIndex);
        Assert.Equal("Riddle #1", TextOf("RiddleTitle"));
    }

    /// <summary>
    /// Opening the select a second time still shows 26 levels.
    /// </summary>
    [Fact]
    public void HeaderLeadsToTheShopAndBackToTheMenu()
    {
        Open();
        Run("tap ProgressShopFromHeader");
        Assert.True(Shown("ShopScreen"));
        Run("tap ShopBack");
        Assert.True(Shown("ProgressScreen"));
        Run("tap ProgressBack");
        Assert.True(Shown("MainScreen"));
        Run("tap PlayButton");
        Assert.Equal(26, Find("LevelParentHolder").transform.childCount);
    }
}
