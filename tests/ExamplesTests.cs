/*
 * Checks the UI Extensions examples scene: the cell lists and their scroll controllers, the
 * paginated scroll snap and the cooldown soft mask, by reading cell texts, colours, positions,
 * CutOff values and logged errors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.Examples;
using Xunit;

/// <summary>The UI Extensions examples in the Player's examples scene.</summary>
public class ExamplesTests : GameTest
{
    /// <summary>
    /// Reads, in order, the Text on the first child of each child of the named object.
    /// </summary>
    static string[] Messages(string cells) =>
        Find(cells).transform.Cast<Transform>().Select(c => c.GetChild(0).GetComponent<Text>().text).ToArray();

    [Fact]
    public void Example01ShowsTwentyCellsWithAMatchingScrollRange()
    {
        Start(Scenes.Examples);
        Assert.Equal(Enumerable.Range(0, 20).Select(i => "Cell " + i), Messages("Example01Cells"));
        Assert.Equal(20, Get<ScrollPositionController>("Example01ScrollView").DataCount);
    }

    /// <summary>
    /// The pressed cell takes a colour unlike the others, and pressing another cell moves that
    /// colour over and restores the old one.
    /// </summary>
    [Theory]
    [InlineData("Example02")]
    [InlineData("Example03")]
    public void PressedCellBecomesSelectedAndIsScrolledTo(string example)
    {
        Start(Scenes.Examples);
        Assert.Equal(Enumerable.Range(0, 20).Select(i => "Cell " + i), Messages(example + "Cells"));
        Run("click " + example + "Cell5", "wait 0.5");
        Assert.Equal(5, Get<ScrollPositionController>(example + "ScrollView").CurrentPosition);
        Color selected = Get<Image>(example + "Cell5").color, other = Get<Image>(example + "Cell0").color;
        Assert.NotEqual(selected, other);
        Run("click " + example + "Cell7");
        Assert.Equal(other, Get<Image>(example + "Cell5").color);
        Assert.Equal(selected, Get<Image>(example + "Cell7").color);
    }

    [Fact]
    public void PaginationSendsItsScrollSnapToItsPage()
    {
        Start(Scenes.Examples);
        Run("click PageDot2");
        HorizontalScrollSnap snap = Get<HorizontalScrollSnap>("ScrollSnap");
        Assert.Equal(2, snap.CurrentPage);
        Assert.Equal(-1600, ((RectTransform)Find("ScrollSnapPages").transform).anchoredPosition.x);
        // A dot with no page assigned leaves the snap on page 2.
        Run("click PageDotUnassigned");
        Assert.Equal(2, snap.CurrentPage);
    }

    /// <summary>
    /// CutOff is elapsed time over timeout: about 0.5 after 2.5 seconds fits a five-second timeout,
    /// and after 6.5 seconds it stays at 1 instead of growing.
    /// </summary>
    [Fact]
    public void CooldownCutOffFollowsElapsedOverTimeoutAndStaysAtOne()
    {
        Start(Scenes.Examples);
        SoftMaskScript mask = Get<SoftMaskScript>("CooldownEffect");
        Run("wait 1");
        Assert.Equal(0, mask.CutOff);
        Run("click CooldownButton", "wait 2.5");
        Assert.InRange(mask.CutOff, 0.48f, 0.52f);
        Run("wait 4");
        Assert.Equal(1, mask.CutOff);
    }

    /// <summary>
    /// An effect added with no button assigned logs the error within 0.1 second.
    /// </summary>
    [Fact]
    public void CooldownEffectWithoutItsButtonLogsTheError()
    {
        Start(Scenes.Examples);
        exceptionsExpected = true;
        new GameObject("LoneEffect").AddComponent<CooldownEffect_SAUIM>();
        Run("wait 0.1");
        Assert.True(Logged("Error: Missing Cooldown Button assignment"));
    }
}
