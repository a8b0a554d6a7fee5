/*
 * Runs whole player journeys on a freshly booted game: each fact picks the unlocked level and
 * saved hints, presses buttons by object and method name, advances simulated seconds, then reads
 * the printed screen, saved PlayerPrefs and the ad, store and social calls the game made. Grid
 * rows print each cell as its letter, then a marker character or a space, then a space, with _ for
 * an empty cell. Several facts call Start again midway to check a second case from scratch, and
 * the last fact calls the tween helpers directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of the game, run as a player runs it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void FirstLaunchUnlocksLevelOneWithSoundOnAndPlayReachesTheStages()
    {
        // With no level passed nothing is saved beforehand, so the saved level 1 and sound on come
        // from the game's own first-launch setup.
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.True(MenuSceneController.isSoundOn);
        // Play opens the PreLevel scene with its stage list, whose first row is MERCURY, and the
        // tap plays a sound.
        string screen = Run("press Menu PressPlay", "show");
        Assert.Contains("scene: PreLevel", screen);
        Assert.Contains("StagePopup/StageList/Content/Stage1: MERCURY", screen);
        Assert.Contains("sounds: buttonTap", screen);
    }

    [Fact]
    public void AStageOpensItsLevelPageAndBackLeadsToTheStagesAndTheMenu()
    {
        // Level 2 unlocked: level 1 shows SOLVED, level 2 is open and level 3 is LOCKED; button
        // text names the grid rows joined by slashes.
        Start(level: 2);
        // PressStage 0|2 chooses the first stage; the 2.5-second wait lets the level page arrive
        // before it is printed.
        string page = Run("press Menu PressPlay", "press StageSelection PressStage 0|2", "wait 2.5", "show");
        Assert.Contains("LevelScene: MERCURY", page);
        Assert.Contains("LevelButton1: LEVEL : 1 | SOLVED | grid DO/GX", page);
        Assert.Contains("LevelButton3: LEVEL : 3 | NOT SOLVED | grid ELP/XPA/YZM | Type=question | LOCKED", page);
        Assert.Contains("LevelButton20: LEVEL : 20 | NOT SOLVED | grid", page);
        // Back from the level page returns to the stage popup, and the device back key from there
        // leaves for the menu.
        Assert.Contains("popups: StagePopup", Run("press StageSelection PressBackFromLevel", "show"));
        Assert.Contains("scene: Menu", Run("key back", "show"));
    }

    [Fact]
    public void AnUnlockedLevelOpensWithItsGridClueNumberAndHintsAndALockedOneDoesNot()
    {
        Start(level: 3, hints: 2);
        Run("press Menu PressPlay", "press StageSelection PressStage 0|2", "wait 2.5");
        // A locked level refuses the press, so the command reports the button disabled instead of
        // loading anything.
        Assert.Equal("LevelButton4 is disabled", Run("press LevelButton4 PressLevelButton"));
        string screen = Run("press LevelButton3 PressLevelButton", "wait 2.5", "show");
        Assert.Contains("Questions: FRUIT SAID TO KEEP THE DOCTOR AWAY", screen);
        Assert.Contains("LevelNumber: LEVEL 3", screen);
        Assert.Contains("HintButton: 2 HINTS", screen);
        // The button shows the saved hint count, and _ marks the grid's empty cell.
        Assert.Contains("  E  L  P  \n  _  P  A  \n", screen);
    }

    [Fact]
    public void ARightAnswerLocksOrFliesItsCellsAndTheNextClueComesIn()
    {
        Start(level: 6);
        OpenLevel(6);
        Transform nextClue = Find("Question2").transform;
        // Sets the second clue below its place so the last check shows that answering the first
        // clue moves it up to at least the first clue's height.
        nextClue.localPosition = new Vector3(0, -0.1f, 0);
        float clueLine = Find("Question1").transform.position.y;
        Run(Answer(6, 0));
        // Row 0, column 2 holds one of the traced letters; its font size is sampled on three
        // frames in a row to catch the pulse of 160, 140 then 120.
        Text letter = Place.Full_Matrix_Grid[0, 2].transform.GetChild(0).GetComponent<Text>();
        int[] pulse = new int[3];
        for (int i = 0; i < 3; i++, Engine.Frame()) pulse[i] = letter.fontSize;
        Assert.Equal(new[] { 160, 140, 120 }, pulse);
        string screen = Run("wait 0.5", "show");
        // Every cell of the answer now prints with *, and the clue line has moved on to the second
        // clue.
        Assert.Contains("  L* _  C* \n  D* O* W  \n", screen);
        Assert.Contains("Questions: FARM ANIMAL THAT MOOS", screen);
        Assert.True(nextClue.position.y >= clueLine);

        // Level 28's first answer instead leaves its cells marked ^, and the clue header moves on.
        Start(level: 28);
        OpenLevel(28);
        screen = Run(Answer(28, 0), "wait 0.5", "show");
        Assert.Contains("  H  K^ E  _  \n  _  L^ I^ Y  \n", screen);
        Assert.Contains("QuestionHeader: MILK ..... ", screen);

        Start(level: 6);
        OpenLevel(6);
        // Tracing the same word one cell per trace command ends in the same found state as a
        // single stroke.
        screen = Run("trace 0,2", "trace 1,1", "trace 0,0", "trace 1,0", "wait 0.5", "show");
        Assert.Contains("  L* _  C* \n  D* O* W  \n", screen);
    }

    [Fact]
    public void FinishingALevelShowsItsPopupUnlocksTheNextAndPostsTheScore()
    {
        Start(level: 5);
        OpenLevel(5);
        // Solve traces every answer of the level in pattern order, half a second apart.
        Solve(5);
        string screen = Run("wait 2", "show");
        // Two seconds after the last answer the complete popup shows the praise and this level's
        // score of 10.
        Assert.Contains("LevelCompletePopup/Panel: Rocket=", screen);
        Assert.Contains("FANTASTIC !! | 10", screen);
        // The first grid cell's animator is switched to play in reverse as the level ends.
        Assert.True(Place.Full_Matrix_Grid[0, 0].GetComponent<Animator>().GetBool("isReverse"));
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
        // The score goes to the leaderboard and exactly one interstitial ad is shown.
        Assert.Contains("score YOUR_LEADERBOARD_ID 10", Social.reports);
        Assert.Equal(1, InterstitialAd.ShownCount);
        // Continuing from the popup opens the newly unlocked level 6.
        Assert.Contains("LevelNumber: LEVEL 6", Run("press MainCamera PressSelectOnBonusLevelPopUp", "wait 0.5", "show"));
    }

    [Fact]
    public void FinishingAStageShowsTheNextStageWithHintsAndAnAchievement()
    {
        Start(level: 20);
        // Level 20 ends the first stage, so solving it brings the stage popup instead of the level
        // one.
        OpenLevel(20);
        Solve(20);
        string screen = Run("wait 2", "show");
        Assert.Contains("StageCompletePopup/Panel: Rocket=", screen);
        // The popup names the next stage with a score of 12 and its image.
        Assert.Contains("| VENUS | 12 | StageImage=stage2", screen);
        // Three hints are granted on top of none saved, and the stage 1 achievement is reported at
        // 100.
        Assert.Contains("NotificationBar/Bar: You received 3 hints!", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("Hint"));
        Assert.Contains("achievement YOUR_STAGE_1_ACHIEVEMENT_ID 100", Social.reports);
        Assert.Contains("popups: StagePopup", Run("press MainCamera PressSelectOnStageCompletionPopUp", "show"));

        // Fresh start to check the popup's other button: play again reopens level 1.
        Start(level: 20);
        OpenLevel(20);
        Solve(20);
        Assert.Contains("LevelNumber: LEVEL 1", Run("wait 2", "press MainCamera PressOnPlayAgain", "show"));
    }

    [Fact]
    public void EachHintRevealsAndLocksTheNextLetterUntilNoneAreLeft()
    {
        Start(level: 3, hints: 2);
        OpenLevel(3);
        // With two hints, the first press reveals the A at row 1, column 2 marked #, the second
        // the P at row 0, column 2; the half-second waits keep each press outside the hint
        // cooldown.
        Assert.Contains("  _  P  A# \n", Run("press MainCamera PressOnHint", "wait 0.5", "show"));
        string screen = Run("press MainCamera PressOnHint", "wait 0.5", "show");
        Assert.Contains("  E  L  P# \n", screen);
        Assert.Contains("hints: 0,", screen);
        // A press with no hints left opens the free hints popup and hides the grid rather than
        // revealing a letter.
        screen = Run("press MainCamera PressOnHint", "show");
        Assert.Contains("popups: FreeHintsPopup", screen);
        Assert.Contains("grid: hidden", screen);
    }

    [Fact]
    public void LevelOnesTutorialHandMovesOverTheFirstWordUntilItIsEnded()
    {
        Start();
        OpenLevel(1);
        HashSet<string> cells = new HashSet<string>();
        // Eight samples 0.2 seconds apart each keep the line naming the cell under the hand.
        for (int i = 0; i < 8; i++)
            cells.Add(Run("wait 0.2", "show").Split('\n').First(line => line.StartsWith("tutorial hand over cell ")));
        // Substring(24) drops the 24-character prefix, leaving cells such as 0,1; the hand visits
        // exactly 0,0, 0,1 and 1,0.
        Assert.Equal(new[] { "0,0", "0,1", "1,0" }, cells.Select(line => line.Substring(24)).OrderBy(c => c));
        // Ending the tutorial removes the hand and shows the grid.
        string screen = Run("press MainCamera PressTutorial", "show");
        Assert.DoesNotContain("tutorial hand", screen);
        Assert.Contains("  D  O  \n", screen);

        // With a hint saved, the hint on level 1 marks the D at 0,0 once a second has passed.
        Start(level: 1, hints: 1);
        OpenLevel(1);
        Assert.Contains("  D# O  \n", Run("wait 1", "press MainCamera PressOnHint", "show"));
    }

    [Fact]
    public void FreeHintsComeFromAShareAndAVideoAndATweetRecordsTheDay()
    {
        Start(level: 2);
        // Dot-separated dates check that TwitterDay is still saved as a plain yyyyMMdd number.
        UseDotDates();
        OpenLevel(2);
        Assert.Contains("popups: FreeHintsPopup", Run("press MainCamera PressOnHint", "wait 0.5", "show"));
        // A share gives 3 hints, a tweet only records today, and a video gives 1, for 4 in all.
        Assert.Contains("NotificationBar/Bar: You received 3 hints!", Run("press FreeHintsPopup PressFbButton", "show"));
        Run("press FreeHintsPopup PressTwitterButton");
        Assert.Equal(int.Parse(DateTime.Now.ToString("yyyyMMdd")), PlayerPrefs.GetInt("TwitterDay"));
        Assert.Contains("NotificationBar/Bar: You received 1 hint!", Run("press FreeHintsPopup PressRewardedVideoButton", "show"));
        Assert.Equal(4, PlayerPrefs.GetInt("Hint"));
        // On Android the rewarded video uses the Android ad unit.
        Assert.Equal("YOUR_ANDROID_REWARDED_AD_UNIT_ID", RewardBasedVideoAd.Instance.adUnitId);

        // The platform set here survives Start, so the second boot picks iOS ad units; Dispose
        // sets Android back.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Start(level: 2);
        OpenLevel(2);
        Run("press MainCamera PressOnHint", "wait 0.5", "press FreeHintsPopup PressRewardedVideoButton");
        Assert.Equal("YOUR_IOS_REWARDED_AD_UNIT_ID", RewardBasedVideoAd.Instance.adUnitId);
        Assert.Equal("YOUR_IOS_BANNER_AD_UNIT_ID", BannerView.All[0].adUnitId);
    }

    [Fact]
    public void AHintPurchaseIsDeclinedByTheStoreAndAddsNothing()
    {
        Start(level: 2);
        OpenLevel(2);
        // Without the store set to pay, the 20-hint purchase fails as declined, leaving hints at 0
        // and the banner shown.
        string output = Run("press MainCamera PressOnHint", "wait 0.5", "press FreeHintsPopup OnPress20Hints");
        Assert.Contains("PurchaseFailureReason: PaymentDeclined", output);
        Assert.Equal(0, PlayerPrefs.GetInt("Hint"));
        Assert.Contains("banner: shown", Run("show"));
    }

    [Fact]
    public void APaidHintPurchaseAddsTheHintsAndStopsTheAds()
    {
        Start(level: 2);
        // The store pays this time: 20 hints are added, the banner hides and AdClicked is saved as
        // 1.
        UnityPurchasing.Pays = true;
        OpenLevel(2);
        string screen = Run("press MainCamera PressOnHint", "wait 0.5", "press FreeHintsPopup OnPress20Hints", "show");
        Assert.Equal(20, PlayerPrefs.GetInt("Hint"));
        Assert.Contains("NotificationBar/Bar: You received 20 hints!", screen);
        Assert.Contains("banner: hidden", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("AdClicked"));
    }

    [Fact]
    public void TheDailyPuzzleStartsALevelWithoutItsNumberAndSolvingItGivesAHint()
    {
        Start();
        Run("press DailyPuzzle PressDailyPuzzleButton", "press DailyPuzzle PressContinueOnStartingPopUp", "wait 2.5");
        // The daily puzzle picks its own level, read back from GameStatic, and hides the level
        // number.
        int level = GameStatic.levelNumber;
        Assert.DoesNotContain("LevelNumber", Run("show"));
        // Level 1's tutorial hides the grid until it is ended.
        Run("press MainCamera PressTutorial");
        // Solving it returns to the menu with the completed popup and a single hint earned.
        Solve(level);
        string screen = Run("wait 1", "show");
        Assert.Contains("scene: Menu", screen);
        Assert.Contains("popups: CompletedPopup", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
        Assert.Contains("popups: none", Run("press DailyPuzzle PressCross", "wait 0.5", "show"));
    }

    [Fact]
    public void TheGameScreenButtonsOpenInstructionsRestartAndGoBack()
    {
        Start(level: 2, hints: 1);
        OpenLevel(2);
        // Instructions open and close; the hint marks the I, restart clears that mark, and back
        // goes to the level page.
        Assert.Contains("popups: InstructionPopup", Run("press MainCamera PressInstruction", "wait 0.5", "show"));
        Assert.Contains("popups: none", Run("press MainCamera PressCrossInstruction", "wait 0.5", "show"));
        Assert.Contains("  E  I# \n", Run("press MainCamera PressOnHint", "show"));
        Assert.Contains("  E  I  \n", Run("press MainCamera RestartLevel", "show"));
        Assert.Contains("scene: PreLevel", Run("press MainCamera PressBack", "show"));
        // The device back key from a freshly opened level also returns to PreLevel.
        Run("wait 2.5", "press LevelButton2 PressLevelButton");
        Assert.Contains("scene: PreLevel", Run("key back", "show"));
    }

    [Fact]
    public void SantaPlaysOnATapTheGalaxyCyclesAndTheLogViewerShowsTheLog()
    {
        Start();
        DateTime today = DateTime.Today;
        // Santa shows only from December 16 to January 14: December days above 15 or January days
        // below 15.
        Assert.Equal(today.Month == 12 && today.Day > 15 || today.Month == 1 && today.Day < 15, Find("Santa").activeSelf);
        HashSet<string> santas = new HashSet<string>(), galaxies = new HashSet<string>();
        // Tapping Santa plays its sound; five samples 0.2 seconds apart see three Santa frames and
        // four galaxy frames while snow falls.
        string screens = Run("press SantaAnimation PlayAnimationWithSound");
        for (int i = 0; i < 5; i++)
        {
            screens += Run("wait 0.2", "show");
            santas.Add(Find("Santa").GetComponent<Image>().sprite.name);
            galaxies.Add(Find("Galaxy").GetComponent<Image>().sprite.name);
        }
        Assert.Contains("sounds: santa", screens);
        Assert.Equal(3, santas.Count);
        Assert.True(Find("SnowFall").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(4, galaxies.Count);
        Assert.Contains("log viewer: 1 lines, last: OnInitialized: PASS", screens);
    }

    [Fact]
    public void FacebookLogsInWithItsPermissionsAndLogsOut()
    {
        Start();
        // Login requests public_profile and email, logging each; logout clears the login.
        string output = Run("press FbLoginShare LoginFb");
        Assert.True(FB.IsLoggedIn);
        Assert.Contains("log: public_profile\nlog: email", output);
        Run("press FbLoginShare LogoutFb");
        Assert.False(FB.IsLoggedIn);
    }

    /// <summary>
    /// Empty component whose only use is hosting coroutines for the tween helpers.
    /// </summary>
    class Host : MonoBehaviour
    {
    }

    /// <summary>
    /// Adds one pass per run and yields a frame, so RepeatAction running it twice leaves two
    /// passes.
    /// </summary>
    static IEnumerator Pass(List<string> done)
    {
        done.Add("pass");
        yield return null;
    }

    [Fact]
    public void TweenHelpersReachTheirTargetsAndCallBack()
    {
        Start();
        List<string> done = new List<string>();
        GameObject ball = new GameObject("ball");
        MonoBehaviour host = ball.AddComponent<Host>();
        SpriteRenderer renderer = ball.AddComponent<SpriteRenderer>();
        Sprite last = new Sprite { name = "last" };
        // Each helper gets a callback that records a name when its tween or animation finishes.
        TweenUtility.MoveTween(ball.transform, Vector3.zero, new Vector3(1, 2, 0), 0.3f, () => done.Add("move"));
        TweenUtility.RepeatAction(host, ball.transform, () => Pass(done), 2, () => done.Add("repeat"));
        TweenUtility.SpriteAnimation(host, renderer, new[] { new Sprite(), last }, () => done.Add("sprite"));
        GTween.ScaleTo(ball, Vector3.one, new Vector3(2, 2, 2), 0.3f, () => done.Add("scale"));
        // The stopped tween never finishes, so its callback must not appear.
        GTween.StopTween(GTween.MoveTo(new GameObject("other"), Vector3.zero, Vector3.one, 0.1f, () => done.Add("stopped")));
        // Half a simulated second outlasts every tween here, the longest being 0.3 seconds.
        Engine.Run(0.5f);
        // Sorted so the check does not depend on the order in which the callbacks fire.
        Assert.Equal(new[] { "move", "pass", "pass", "repeat", "scale", "sprite" }, done.OrderBy(d => d));
        Assert.Equal(new Vector3(1, 2, 0), ball.transform.localPosition);
        Assert.Equal(new Vector3(2, 2, 2), ball.transform.localScale);
        Assert.Same(last, renderer.sprite);
        // Finished runners go back to the pool inactive, and no GTween object is left behind.
        Assert.DoesNotContain(TweenUtility.SharedUtility.tweenerPool, runner => runner.gameObject.activeSelf);
        Assert.DoesNotContain(Engine.Objects, go => go.name == "GTween");
    }
}
