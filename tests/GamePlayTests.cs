/*
 * Gameplay tests start the World scene with progress, diamonds and tutorial state seeded into
 * PlayerPrefs, tap Play and then a level, and drive the riddle through the keyboard and buttons.
 * The GameTest helpers Type and Slots do the typing and read the answer back. Results are checked
 * in PlayerPrefs ("CG" diamonds, "CLEngleski" and "CPEngleski" progress, "SCORE"), in
 * PlayGamesPlatform.Instance and in AndroidJavaObject.Calls. Answer and GetWrapped rewrite riddles
 * held in AlwaysActiveScript.xmlHolder and then reopen a level, so the scene shows the edited
 * text.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>Gameplay (GamePlayMainScript), started from the world-space level select.</summary>
public class GamePlayTests : GameTest
{
    /// <summary>
    /// Start runs the callback after Host.Reset and before the scene loads, so the scene reads
    /// these values at start. The level taps use the 1-based object name "N(Clone)" on the
    /// ProgressScreen.
    /// </summary>
    void Play(int level, int currentLevel = 0, int diamonds = 200, bool tutorialDone = true, bool signedIn = false)
    {
        Start(Scenes.World, () =>
        {
            PlayerPrefs.SetInt("CLEngleski", currentLevel);
            PlayerPrefs.SetInt("CG", diamonds);
            if (tutorialDone) PlayerPrefs.SetInt("TUTA", 1);
            // Setting an account before load makes later Play Games reports land in
            // PlayGamesPlatform.Instance, which the first test reads back.
            if (signedIn) PlayGamesPlatform.SignedInAccount = "a";
        });
        Run("tap PlayButton", "tap " + level + "(Clone)");
    }

    /// <summary>
    /// Joins the TextMesh text on child 4 of Key0 through Key13 into one string, giving the letters
    /// the keyboard currently offers.
    /// </summary>
    static string Keys() => string.Concat(Enumerable.Range(0, 14).Select(i => Find("Key" + i).transform.GetChild(4).GetComponent<TextMesh>().text));

    /// <summary>
    /// Level 1 is unsolved at current level 0, so a right answer pays 20: 200 + 20 = 220 diamonds,
    /// progress goes from 0 to 1 with the page still 0, and the score becomes 50.
    /// </summary>
    [Fact]
    public void RightAnswerPaysOnceAndMovesProgressOn()
    {
        Play(1, signedIn: true);
        Assert.Equal("What has keys but cannot open a single lock? ", TextOf("RiddleText"));
        Assert.Equal("_____", Slots());
        Assert.True("PIANO".All(c => Keys().Contains(c)));
        Type("PIANO");
        Assert.Equal("PIANO", Slots());
        Assert.True(Shown("GameFinished"));
        Assert.Equal("+20", TextOf("DiamondsWon"));
        Assert.Equal((1, 0, 220, 50), (PlayerPrefs.GetInt("CLEngleski"), PlayerPrefs.GetInt("CPEngleski"), PlayerPrefs.GetInt("CG"), PlayerPrefs.GetInt("SCORE")));
        Assert.Equal(1, PlayGamesPlatform.Instance.Increments["ACHIEVEMENT_ID_PLACEHOLDER_3"]);
        Assert.Equal(50, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID_PLACEHOLDER"]);
        // The notification prepared for Android already names the next riddle's answer.
        Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("SetNotificationTextAndroid(Hey there! The correct answer to the question 2 is CLOCK"));
        // The short wait lets the riddle picture be written before the file and the saved path are
        // checked; Replace puts the path into this platform's separator style.
        Run("wait 0.1");
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(data, "SolvedRiddles", "riddle.png")));
        Assert.Equal(System.IO.Path.Combine(data, "SolvedRiddles", "riddle.png"), CommunicationController.instance.savedImagePath.Replace("/", System.IO.Path.DirectorySeparatorChar.ToString()));
        Assert.False(Shown("SaveTexture"));
    }

    /// <summary>
    /// Level 18 is the current unsolved one when current level is 17. Its answer has 10 letters,
    /// which needs the third key row.
    /// </summary>
    [Fact]
    public void LongRiddleIsWrappedAndLongAnswerGetsThreeKeyRows()
    {
        Play(18, currentLevel: 17);
        Assert.Equal("What kind of band never plays music? ", TextOf("RiddleText"));
        Assert.True(Shown("Row3"));
        Assert.Equal("__________", Slots());
        GamePlayMainScript game = Get<GamePlayMainScript>("GamePlayScreen");
        Assert.Contains("\n", GetWrapped("What is black when clean and white when dirty and grey when it is old and tired? again and again"));
    }

    /// <summary>
    /// Overwrites the question text (child 0) of the first riddle, returns to level select and
    /// reopens level 1. The edit has to come before the reopen because the text is read when the
    /// level opens, and riddleIndex is reset so the reopen uses riddle 0.
    /// </summary>
    static string GetWrapped(string riddle)
    {
        AlwaysActiveScript.xmlHolder.ChildNodes[0].ChildNodes[0].InnerText = riddle;
        GamePlayMainScript.riddleIndex = 0;
        Run("tap GameBack", "tap 1(Clone)");
        return TextOf("RiddleText");
    }

    [Fact]
    public void TappedSlotGivesItsLetterBackAndFullWrongAnswerBlinks()
    {
        Play(1);
        Type("PIA");
        Run("tap row1 1(Clone)");
        Assert.Equal("P_A__", Slots());
        Type("NOI");
        Assert.Equal("PNAOI", Slots());
        Assert.True(Find("Letters").transform.GetChild(0).GetComponent<Animator>().GetBool("crveno"));
        Assert.True(Shown("GameInProgress"));
        Run("tap row1 1(Clone)");
        Assert.False(Find("Letters").transform.GetChild(0).GetComponent<Animator>().GetBool("crveno"));
        Assert.Equal(0, PlayerPrefs.GetInt("CLEngleski"));
    }

    /// <summary>
    /// The first hint costs 150 (200 becomes 50). Reopening the hint for the same riddle shows it
    /// again for free, even though 50 is below the price, so no NoDiamondsHint appears.
    /// </summary>
    [Fact]
    public void HintCostsOncePerRiddleAndShowsTheHint()
    {
        Play(1, diamonds: 200);
        Run("tap HintButton", "wait 0.6");
        Assert.True(Shown("HintDialog"));
        Assert.Equal("It makes music.", TextOf("HintText"));
        Assert.Equal(50, PlayerPrefs.GetInt("CG"));
        Run("tap HintBack", "tap HintButton");
        Assert.True(Shown("HintDialog"));
        Assert.False(Shown("NoDiamondsHint"));
        Assert.Equal(50, PlayerPrefs.GetInt("CG"));
    }

    /// <summary>
    /// Each LetterButton tap places the next right letter after those already typed and costs 50.
    /// Traced: 200 - 4 × 50 = 0, and solving then pays 20, leaving 20. GameFinished appears only
    /// after a delay, hence the wait.
    /// </summary>
    [Fact]
    public void RandomLetterPlacesTheNextRightLetter()
    {
        Play(1);
        Type("P");
        Run("tap LetterButton");
        Assert.Equal("PI___", Slots());
        Assert.Equal(150, PlayerPrefs.GetInt("CG"));
        Run("tap LetterButton", "tap LetterButton", "tap LetterButton");
        Assert.Equal("PIANO", Slots());
        Assert.Equal(1, PlayerPrefs.GetInt("CLEngleski"));
        Assert.Equal(20, PlayerPrefs.GetInt("CG"));
        Run("wait 0.6");
        Assert.True(Shown("GameFinished"));
    }

    /// <summary>Gives riddle `level` this answer and opens it again.</summary>
    static void Answer(int level, string answer)
    {
        // Child 1 of riddle node level - 1 is the answer text, so level 1 edits node 0.
        AlwaysActiveScript.xmlHolder.ChildNodes[level - 1].ChildNodes[1].InnerText = answer;
        Run("tap GameBack", "tap " + level + "(Clone)");
    }

    /// <summary>
    /// For "AB-CDE", the typed ABCD skip the hyphen, and slot 3 (0-based) is C. Emptying it and
    /// typing "CE" puts C back in slot 3 and E last. For "O'K-A-Y", four LetterButton taps reveal
    /// O, K, A and Y and skip the apostrophe and the hyphens.
    /// </summary>
    [Fact]
    public void HyphenAndApostropheSlotsAreSkippedWhenLettersAreRetypedOrRevealed()
    {
        Play(1);
        Answer(1, "AB-CDE");
        Type("ABCD");
        Run("tap row1 3(Clone)");
        Type("CE");
        Assert.Equal("AB-CDE", Slots());
        Assert.Equal(1, PlayerPrefs.GetInt("CLEngleski"));
        Answer(2, "O'K-A-Y");
        Run("tap LetterButton", "tap LetterButton", "tap LetterButton", "tap LetterButton");
        Assert.Equal("O'K-A-Y", Slots());
        Assert.Equal(2, PlayerPrefs.GetInt("CLEngleski"));
    }

    /// <summary>
    /// Solve costs 250 and winning pays 10: 300 - 250 + 10 = 60.
    /// </summary>
    [Fact]
    public void SolveCosts250AndPaysBack10()
    {
        Play(1, diamonds: 300);
        Run("tap SolveButton", "wait 0.6");
        Assert.Equal("PIANO", Slots());
        Assert.Equal("+10", TextOf("DiamondsWon"));
        Assert.Equal((60, 1), (PlayerPrefs.GetInt("CG"), PlayerPrefs.GetInt("CLEngleski")));
    }

    /// <summary>
    /// Each amount is just under its button's price, taken from the other tests: hint 100 &lt; 150,
    /// letter 40 &lt; 50, solve 200 &lt; 250. The dialog hides the keyboard and charges nothing.
    /// Back brings the keyboard back, and the Shop route returns to the same game with the typed P
    /// still in place.
    /// </summary>
    [Theory]
    [InlineData("HintButton", "NoDiamondsHint", 100)]
    [InlineData("LetterButton", "NoDiamondsLetter", 40)]
    [InlineData("SolveButton", "NoDiamondsSolve", 200)]
    public void LackOfDiamondsShowsItsDialogWithTheWayToTheShopAndBack(string button, string dialog, int diamonds)
    {
        Play(1, diamonds: diamonds);
        Type("P");
        Run("tap " + button);
        Assert.True(Shown(dialog));
        Assert.False(Shown("Keyboard"));
        Assert.Equal(diamonds, PlayerPrefs.GetInt("CG"));
        Run("tap " + dialog + "Back");
        Assert.True(Shown("Keyboard"));
        Run("tap " + button, "tap " + dialog + "Shop");
        Assert.True(Shown("ShopScreen"));
        Run("tap ShopBack");
        Assert.True(Shown("GamePlayScreen"));
        Assert.Equal("P____", Slots());
    }

    /// <summary>
    /// Each step shows only after the action it asks for: closing step 1, typing a letter, a hint
    /// and then a letter. "TUTA" becomes 1 only after the last button.
    /// </summary>
    [Fact]
    public void FirstRunTutorialWalksThroughItsSteps()
    {
        Play(1, tutorialDone: false);
        Assert.True(Shown("Tutorial1"));
        Run("tap Tutorial1Button");
        Assert.True(Shown("Tutorial2"));
        Type("P");
        Assert.True(Shown("Tutorial3"));
        Run("tap HintButton", "wait 0.6", "tap HintBack");
        Assert.True(Shown("Tutorial4"));
        Run("tap LetterButton");
        Assert.True(Shown("Tutorial5"));
        Run("tap Tutorial5Button");
        Assert.False(Shown("Tutorial5"));
        Assert.Equal(1, PlayerPrefs.GetInt("TUTA"));
    }

    [Fact]
    public void ContinueGoesToTheNextRiddleAndAfterTheLastToTheNextGame()
    {
        // Progress 24 on page 1 with 600 diamonds makes level 25 the current one. Solving it (600
        // - 250 + 10 = 360) and continuing opens riddle 26 with 0-based riddleIndex 25. Solving
        // that too (360 - 250 + 10 = 120) sets progress to 26, and continuing then shows
        // NextGameScreen instead of another riddle.
        Start(Scenes.World, () =>
        {
            PlayerPrefs.SetInt("CLEngleski", 24);
            PlayerPrefs.SetInt("CPEngleski", 1);
            PlayerPrefs.SetInt("CG", 600);
            PlayerPrefs.SetInt("TUTA", 1);
        });
        Run("tap PlayButton", "tap 25(Clone)");
        Run("tap SolveButton", "wait 0.6", "tap ContinueButton");
        Assert.Equal("Riddle #26", TextOf("RiddleTitle"));
        Assert.Equal(25, GamePlayMainScript.riddleIndex);
        Run("tap SolveButton", "wait 0.6");
        Assert.Equal(26, PlayerPrefs.GetInt("CLEngleski"));
        Run("tap ContinueButton", "wait 0.1");
        Assert.True(Shown("NextGameScreen"));
        Assert.False(Shown("GamePlayScreen"));
        Assert.Equal("Try our next riddle game, Riddles and Answers 2!", TextOf("NextGamePromo"));
        // Escape is ignored on NextGameScreen; only NextGameBack returns to the level select, and
        // Escape from there reaches MainScreen.
        Run("key Escape");
        Assert.False(Shown("ProgressScreen"));
        Run("click NextGameBack");
        Assert.True(Shown("ProgressScreen"));
        Assert.False(Shown("NextGameScreen"));
        Run("key Escape");
        Assert.True(Shown("MainScreen"));
    }

    [Fact]
    public void SolvedRiddleReplayedOpensSolvedAndPaysNothing()
    {
        // With current level 2, level 1 is already solved. It opens finished with its answer
        // filled in and changes neither diamonds nor progress.
        Play(1, currentLevel: 2);
        Run("wait 0.1");
        Assert.True(Shown("GameFinished"));
        Assert.False(Shown("GameInProgress"));
        Assert.Equal("PIANO", Slots());
        Assert.Equal((200, 2), (PlayerPrefs.GetInt("CG"), PlayerPrefs.GetInt("CLEngleski")));
        Run("tap GameBack");
        Assert.True(Shown("ProgressScreen"));
    }

    [Fact]
    public void ShareButtonsCallTheAndroidSide()
    {
        // SetShareOptions takes '#'-separated package names. Each share button then makes its own
        // ShareOn call, in tap order.
        Play(1, currentLevel: 1);
        Run("send AlwaysActiveScript SetShareOptions com.instagram.android#com.vkontakte.android#com.twitter.android#com.facebook.katana",
            "tap ShareInstagram", "tap ShareVK", "tap ShareTwitter", "tap ShareFacebook");
        Assert.Equal(new[] { "ShareOnIN()", "ShareOnVK()", "ShareOnTW()", "ShareOnFb1()" }, AndroidJavaObject.Calls.Where(c => c.StartsWith("ShareOn")));
    }
}
