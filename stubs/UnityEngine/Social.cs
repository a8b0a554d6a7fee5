// Stand-in for the Unity engine's Social API (UnityEngine.Social): the game platform's leaderboard and
// achievements. No platform and no sign-in: every report is remembered for the host and answered with
// success.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Host side: every report, as "score BOARD VALUE" or "achievement ID PROGRESS".</summary>
        public static readonly List<string> reports = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reports.Add("score " + board + " " + score);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reports.Add("achievement " + achievementID + " " + progress);
            callback(true);
        }
    }
}
