// Stand-in for UnityEngine.Social as the Google Play Games plugin serves it (sign-in, achievements, leaderboards).
// It opens no connection: sign-in succeeds when the network is reachable, and reports are kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public class LocalUser
        {
            internal LocalUser() { }

            public bool authenticated { get; internal set; }

            public void Authenticate(Action<bool> callback)
            {
                if (!authenticated) authenticated = Application.internetReachability != NetworkReachability.NotReachable;
                Player.Print(authenticated ? "play games: signed in" : "play games: sign-in failed");
                if (callback != null) callback(authenticated);
            }
        }

        /// <summary>
        /// Unity's Social.localUser comes from the active platform; here it is one fixed object
        /// that, once signed in, stays so until Reset, without checking the network again.
        /// </summary>
        public static LocalUser localUser { get; } = new LocalUser();

        /// <summary>Reported achievements: id -> highest progress (percent).</summary>
        public static IReadOnlyDictionary<string, double> Achievements { get; } = new ReadOnlyDictionary<string, double>(achievements);

        /// <summary>Reported scores: leaderboard id -> best score.</summary>
        public static IReadOnlyDictionary<string, long> Scores { get; } = new ReadOnlyDictionary<string, long>(scores);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (SignedOut("achievement " + achievementID, callback)) return;
            double old;
            if (!achievements.TryGetValue(achievementID, out old) || progress > old) achievements[achievementID] = progress;
            Player.Print("play games: achievement " + achievementID + " " + progress + "%");
            if (callback != null) callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (SignedOut("score " + score + " to " + board, callback)) return;
            long old;
            if (!scores.TryGetValue(board, out old) || score > old) scores[board] = score;
            Player.Print("play games: score " + score + " to " + board);
            if (callback != null) callback(true);
        }

        // The host's reset: signed out, nothing reported.
        internal static void Reset()
        {
            localUser.authenticated = false;
            achievements.Clear();
            scores.Clear();
        }

        /// <summary>
        /// Nothing is shown here, while the plugin opens the Play Games leaderboard screen.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Player.Print("play games: leaderboards shown");
        }

        static bool SignedOut(string report, Action<bool> callback)
        {
            if (localUser.authenticated) return false;
            Player.Print("play games: not signed in, " + report + " not reported");
            if (callback != null) callback(false);
            return true;
        }
    }
}
