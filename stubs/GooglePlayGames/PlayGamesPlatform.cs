// Stand-in for the Google Play Games plug-in: a local player signs in at once, and achievements
// and leaderboard scores are kept in memory for this run of the game.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;

        private readonly LocalPlayer player = new LocalPlayer();
        private readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public ILocalUser localUser => player;

        /// <summary>
        /// Makes a new platform the one that Social calls go to.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public void Authenticate(Action<bool> callback)
        {
            player.authenticated = true;
            Log("Play Games: local player signed in");
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            this.progress.TryGetValue(achievementID, out double before);
            if (progress > before)
            {
                this.progress[achievementID] = progress;
                if (progress >= 100 && before < 100)
                {
                    Log("Play Games: achievement unlocked " + achievementID);
                }
            }
            // The callback always reports success; the plug-in can report failure.
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!bestScores.TryGetValue(board, out long best) || score > best)
            {
                bestScores[board] = score;
            }
            Log("Play Games: score " + score + " reported to " + board);
            callback(true);
        }

        /// <summary>
        /// Only writes the unlocked IDs to the log; the plug-in opens the achievements screen
        /// instead.
        /// </summary>
        public void ShowAchievementsUI()
        {
            List<string> unlocked = new List<string>();
            foreach (KeyValuePair<string, double> entry in progress)
            {
                if (entry.Value >= 100)
                {
                    unlocked.Add(entry.Key);
                }
            }
            Debug.Log("Play Games achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
        }

        /// <summary>
        /// Only logs the best score kept in this run; the plug-in opens the leaderboard screen
        /// instead.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("Play Games leaderboard " + board + ": " + (bestScores.TryGetValue(board, out long best) ? "best " + best : "no scores"));
        }

        private static void Log(string line)
        {
            if (DebugLogEnabled)
            {
                Debug.Log(line);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class LocalPlayer : ILocalUser
    {
        public bool authenticated { get; internal set; }
    }
}
