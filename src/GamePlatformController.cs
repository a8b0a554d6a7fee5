using System;
using UnityEngine;

/// <summary>
/// Posts scores to the leaderboard and unlocks achievements through Unity's Social API; kept across
/// scene loads.
/// </summary>
public class GamePlatformController : MonoBehaviour
{
    public static GamePlatformController Instance;
    public static string LeaderboardID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// One achievement per stage cleared: index 0 for the first stage.
    /// </summary>
    public string[] achievementIdMap = { "YOUR_STAGE_1_ACHIEVEMENT_ID", "YOUR_STAGE_2_ACHIEVEMENT_ID", "YOUR_STAGE_3_ACHIEVEMENT_ID", "YOUR_STAGE_4_ACHIEVEMENT_ID", "YOUR_STAGE_5_ACHIEVEMENT_ID" };

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PostScore(int score, string leaderboardId)
    {
        Social.ReportScore(score, leaderboardId, success => Debug.Log("Score Post Status: " + success));
    }

    public void UnlockAchievement(string achievementId, Action<bool> callback)
    {
        Social.ReportProgress(achievementId, 100.0, callback);
    }
}
