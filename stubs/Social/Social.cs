// Stand-in for Unity's Social API (sign-in stand-in: no user ever signs in; every report and sign-in answers false, logged).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " on " + board + " not reported (no user signed in)");
            callback(false);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Debug.Log("Social: no scores loaded for " + leaderboardID + " (no user signed in)");
            callback(new IScore[0]);
        }

        public static IAchievement CreateAchievement()
        {
            return new Achievement();
        }

        public static ILeaderboard CreateLeaderboard()
        {
            return new Leaderboard();
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements UI not shown (no user signed in)");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard UI not shown (no user signed in)");
        }

        /// <summary>
        /// Has no authenticated flag or friends list; Unity's ILocalUser has both.
        /// </summary>
        private class LocalUser : ILocalUser
        {
            public string userName { get { return ""; } }
            public string id { get { return "0"; } }
            public bool underage { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Social: authentication failed (no user signs in)");
                callback(false);
            }
        }

        /// <summary>
        /// Only id and percentCompleted; Unity's IAchievement also has completed, hidden and
        /// lastReportedDate.
        /// </summary>
        private class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }

            public void ReportProgress(Action<bool> callback)
            {
                Debug.Log("Social: achievement " + id + " at " + percentCompleted + "% not reported (no user signed in)");
                callback(false);
            }
        }

        /// <summary>
        /// Only an id; Unity's ILeaderboard also has scopes, a range, loaded scores and LoadScores.
        /// </summary>
        private class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
        }
    }
}
