// Stand-in for the Google Play Games plug-in (GooglePlayGames), a sign-in service: it keeps on this
// machine the scores and achievement progress reported to it, and its screens print what they list.
using System;
using System.Collections.Generic;
using System.Globalization;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        /// <summary>Makes this the platform Social forwards to.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => user;

        /// <summary>Keeps the best score per leaderboard.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            if (!bestScores.TryGetValue(board, out long best) || score > best) bestScores[board] = score;
            callback(true);
        }

        /// <summary>100 unlocks, 0 reveals; the progress is kept as reported.</summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            achievements[achievementID] = progress;
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            achievements.TryGetValue(achievementID, out double done);
            achievements[achievementID] = done + steps;
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            if (user.authenticated && bestScores.TryGetValue(board, out long best))
                EngineHost.Print($"leaderboard {board}: {best}");
        }

        public void ShowAchievementsUI()
        {
            if (!user.authenticated) return;
            foreach (var a in achievements)
                EngineHost.Print($"achievement {a.Key}: {a.Value.ToString(CultureInfo.InvariantCulture)}");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>The player of this machine, who signs in when asked.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string userName => authenticated ? Environment.UserName : "";

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
