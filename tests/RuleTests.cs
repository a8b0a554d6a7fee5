/*
 * Checks the rules under the player journeys: which cells a swipe selects, how a wrong stroke and
 * hints show on the grid, when hint presses count, level button states on a later stage,
 * stage-keyed scores, the last stage's ending and the daily limits on the puzzle, shares and
 * videos. Cells reads the live selection and Line picks one printed screen line.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : GameTest
{
    static string Cells(AnswerCheck check)
    {
        // Each selected cell is printed as its BoxMatrix i,j, in selection order.
        return string.Join(" ", check.selectedAnswerList.Select(go => go.GetComponent<BoxMatrix>().i + "," + go.GetComponent<BoxMatrix>().j));
    }

    static string Line(string screen, string start)
    {
        return screen.Split('\n').First(line => line.Contains(start));
    }

    [Fact]
    public void ASwipeStartsOnAnAnswersFirstCellGoesOnThroughNeighboursAndSlidingBackTrims()
    {
        Start(level: 3);
        OpenLevel(3);
        AnswerCheck check = Place.GetComponent<AnswerCheck>();
        // A stroke from 0,2 over 1,1 selects nothing, since it does not start on an answer's first
        // cell.
        Hold("0,2", "1,1");
        Assert.Equal("", Cells(check));
        Release();
        Run("wait 0.5");
        // From 1,2 the jump to 2,0 is not a neighbour and is skipped, while 0,2 is one and joins.
        Hold("1,2", "2,0", "0,2");
        Assert.Equal("1,2 0,2", Cells(check));
        Hold("1,1", "0,1");
        Assert.Equal("1,2 0,2 1,1 0,1", Cells(check));
        // Sliding back onto an already selected cell cuts off everything chosen after it.
        Hold("0,2");
        Assert.Equal("1,2 0,2", Cells(check));
    }

    [Fact]
    public void AWrongReleaseFlashesAndResetsAfterItsDelay()
    {
        Start(level: 3);
        OpenLevel(3);
        string screen = Run("trace 1,2 0,2 0,1", "show");
        // Wrong cells flash with ! and return to plain 0.2 seconds later.
        Assert.Contains("  E  L! P! \n  _  P  A! \n", screen);
        screen = Run("wait 0.2", "show");
        Assert.Contains("  E  L  P  \n  _  P  A  \n", screen);
    }

    [Fact]
    public void AHintRevealsTheNextLetterAfterEarlierHintsAndFoundWords()
    {
        Start(level: 6, hints: 3);
        OpenLevel(6);
        string screen = Run("press MainCamera PressOnHint", "wait 0.6", "press MainCamera PressOnHint", "wait 0.6", "show");
        // Two hints, 0.6 seconds apart, mark C then O.
        Assert.Contains("  L  _  C# \n  D  O# W  \n", screen);
        // With C and O hinted, tracing only L and D finishes the word, and the next hint goes to
        // row 2, column 0.
        screen = Run("trace 0,0 1,0", "wait 0.5", "press MainCamera PressOnHint", "wait 0.6", "show");
        Assert.Contains("Questions: FARM ANIMAL THAT MOOS", screen);
        Assert.Contains("  L* _  C* \n  D* O* W  \n  C# O  _  \n", screen);
    }

    [Fact]
    public void HintPressesWithinTheCooldownOrBeforeTheGridIsUpAreIgnored()
    {
        Start(level: 3, hints: 3);
        // Only 0.2 seconds after opening the grid is not up, so the hint press is ignored.
        Run("press Menu PressPlay", "press StageSelection PressStage 0|2", "wait 2.5", "press LevelButton3 PressLevelButton", "wait 0.2");
        Run("press MainCamera PressOnHint");
        Assert.Equal(3, PlayerPrefs.GetInt("Hint"));
        // Of two back-to-back presses only the first counts; after half a second a press counts
        // again.
        Run("wait 2", "press MainCamera PressOnHint", "press MainCamera PressOnHint");
        Assert.Equal(2, PlayerPrefs.GetInt("Hint"));
        Run("wait 0.5", "press MainCamera PressOnHint");
        Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
    }

    [Fact]
    public void LevelButtonsOfALaterStageShowSolvedCurrentAndLockedLevels()
    {
        Start(level: 23);
        // Level 23 unlocked on stage 2: 22 is solved, 23 open, 24 locked.
        string page = Run("press Menu PressPlay", "press StageSelection PressStage 1|2", "wait 2.5", "show");
        Assert.EndsWith("LEVEL : 22 | SOLVED | grid XSAC/ETYZ/LMAN/OSSD | Type=question", Line(page, "LevelButton2:"));
        Assert.DoesNotContain("LOCKED", Line(page, "LevelButton3:"));
        Assert.Contains("LEVEL : 23 | NOT SOLVED", Line(page, "LevelButton3:"));
        Assert.EndsWith("LEVEL : 24 | NOT SOLVED | grid IRX/CAY/HZM | Type=question | LOCKED", Line(page, "LevelButton4:"));
    }

    [Fact]
    public void ScoreCountsTwoPerLetterInItsStageBucketAndAReplayEarnsNothing()
    {
        Start(level: 21);
        OpenLevel(21);
        Solve(21);
        Run("wait 2");
        // Six letters at two each give 12, stored in Score and the stage 2 key 21_40 while 1_20
        // stays 0; Level moves to 22.
        Assert.Equal(new[] { 12, 12, 0, 22 }, new[] { "Score", "21_40", "1_20", "Level" }.Select(PlayerPrefs.GetInt));
        Run("press MainCamera PressSelectOnBonusLevelPopUp", "wait 0.5", "press MainCamera PressBack", "wait 2.5", "press LevelButton1 PressLevelButton", "wait 2.5");
        // Replaying level 21 adds no score, keeps Level at 22 and shows no popup.
        Solve(21);
        string screen = Run("wait 2", "show");
        Assert.Contains("LevelNumber: LEVEL 22", screen);
        Assert.Contains("popups: none", screen);
        Assert.Equal(new[] { 12, 12, 22 }, new[] { "Score", "21_40", "Level" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void FinishingTheLastStageNamesTheNextStageFromItsRowWithTheLastStageImage()
    {
        Start(level: 100);
        OpenLevel(100);
        Solve(100);
        // Four seconds let the stage popup arrive; SATURN comes from the level 101 row while the
        // image stays stage5.
        string screen = Run("wait 4", "show");
        Assert.Contains("| SATURN | 52 | StageImage=stage5", screen);
        Assert.Contains("hints: 3, unlocked level: 101", screen);
        Assert.Contains("achievement YOUR_STAGE_5_ACHIEVEMENT_ID 100", Social.reports);
        screen = Run("press MainCamera PressSelectOnStageCompletionPopUp", "show");
        // The stage list still ends at Stage5.
        Assert.Contains("Stage5: JUPITER", screen);
        Assert.DoesNotContain("Stage6", screen);
    }

    [Fact]
    public void TheDailyPuzzleStartsTwiceADayAndAgainOnANewDay()
    {
        Start();
        // Two starts a day are allowed; the third press shows NotAvailablePopup.
        for (int i = 0; i < 2; i++)
            Run("press DailyPuzzle PressDailyPuzzleButton", "press DailyPuzzle PressContinueOnStartingPopUp", "wait 1", "press MainCamera PressBack", "wait 1");
        Assert.Contains("popups: NotAvailablePopup", Run("press DailyPuzzle PressDailyPuzzleButton", "show"));
        // Day % 28 + 1 always differs from today: day 10 gives 11, day 30 gives 3.
        PlayerPrefs.SetInt("PuzzleDay", DateTime.Now.Day % 28 + 1);
        Run("press DailyPuzzle PressCross", "press Menu PressPlay", "key back", "key back");
        Assert.Contains("popups: StartingPopup", Run("press DailyPuzzle PressDailyPuzzleButton", "show"));
    }

    [Fact]
    public void AShareGivesHintsOnceADayAndVideosFiveTimesADay()
    {
        Start(level: 2);
        OpenLevel(2);
        // A second share on the same day adds nothing.
        Run("press MainCamera PressOnHint", "press FreeHintsPopup PressFbButton", "press FreeHintsPopup PressFbButton");
        Assert.Equal(3, PlayerPrefs.GetInt("Hint"));
        // Six video presses add only five hints, for 8, and mark the video button.
        for (int i = 0; i < 6; i++) Run("press FreeHintsPopup PressRewardedVideoButton");
        Assert.Equal(8, PlayerPrefs.GetInt("Hint"));
        Assert.True(Find("Video").transform.GetChild(0).GetComponent<Image>().enabled);
        // Backdating the share day lets one more share add 3, reaching 11.
        PlayerPrefs.SetInt("FacebookDay", int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
        Run("press MainCamera PressCrossFreeHintPopUp", "wait 0.5", "press MainCamera PressOnFreeHint", "press FreeHintsPopup PressFbButton");
        Assert.Equal(11, PlayerPrefs.GetInt("Hint"));
    }
}
