/*
 * Static fields that hold game state shared between scenes and components. Values persist across
 * scene loads and change only when code assigns them.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameStatic
{
    /// <summary>
    /// The daily puzzle replaces this with a random 1 to 99 and keeps the old value in
    /// storeLevelNumberTemporaily.
    /// </summary>
    public static int levelNumber = 1;
    public static int no_of_questions_in_level = 1;
    public static string AnswerForLevel = "";
    public static string answer_compare = "";
    public static bool isQuestionset = true;
    public static int level_from_to = 1;
    public static string fullQuestionAnswerSet = "";
    public static string fullBonusQuestionAnswerSet = "";
    /// <summary>
    /// Zero-based stage index; DynamicLevelSceneLoad multiplies it by levels per stage to number
    /// that stage's levels.
    /// </summary>
    public static int CurrentLevelSection;
    public static string lastLevel = string.Empty;
    public static int gameLaunchNo;
    public static string dashCompare = string.Empty;
    public static bool isFromGame = false;
    public static int lastLevelPlayed = 1;
    public static int levelSceneMagNumber = 1;
    public static int levelGenarate = 0;
    /// <summary>
    /// While true, every BoxAnimation plays its correct-answer reveal in Update.
    /// </summary>
    public static bool isAnsIsGiven = false;
    public static int currentLevel;
    public static int currentStage;
    public static int eachLevelQuestionCount;
    public static List<string> eachLevelQuestions;
    public static List<string> totalAnswer;
    public static List<string> answersPerQuestions;
    public static List<bool> isanswersPerQuestionsDone;
    public static int storeLevelNumberTemporaily;
    public static bool isFromDailyPuzzle = false;
    /// <summary>
    /// DailyPuzzle.OnEnable reads it, grants one hint, restores levelNumber and clears it.
    /// </summary>
    public static bool DailyPuzzleCompletedSuccessfully=false;
    public static int perQuestionAnsDone = 0;
    public static int question_id;
    public static List<GameObject> hintedBox;
    public static int pressLevelNumber;
    public static int grid_size;
    public static int ansLength = 0;
    public static bool isOneAnsDone = false;
    public static bool isFootAnimComplete = false;
    public static bool isConfetti = false;
    public static int levelSceneEnterCount = 0;
    public static int chartboosCount = 0;
    public static bool footStart = false;
    public static bool isLastFootStart = false;
    /// <summary>
    /// At zero, the next BoxAnimation to reveal plays the correct-answer sound and raises it; each
    /// tile's Start sets it back to zero.
    /// </summary>
    public static int levelCompleteCount = 0;
    /// <summary>
    /// BoxAnimation plays the wrong sound only while this is zero, then raises it.
    /// </summary>
    public static int wrongAnswerSound = 0;
    public static List<int> level_partitions;
}
