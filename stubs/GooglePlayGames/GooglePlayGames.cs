// Stand-in for the Google Play Games plug-in (not Google's code): sign-in succeeds only while
// the host has set a signed-in account (PlayGamesPlatform.SignedInAccount); achievements,
// increments and scores are recorded, and the UIs print them.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool SavedGames { get; private set; }

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
            public Builder EnableSavedGames() { config.SavedGames = true; return this; }
            public PlayGamesClientConfiguration Build() => config;
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient { }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        internal bool signInAsked;
        public bool authenticated => signInAsked && PlayGamesPlatform.SignedInAccount != null;
        public void Authenticate(Action<bool> callback)
        {
            signInAsked = true;
            callback(authenticated);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>Host: the Google account signed in on the device, null when none.</summary>
        public static string SignedInAccount;
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, int> Increments = new Dictionary<string, int>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public ILocalUser localUser => user;

        /// <summary>
        /// The configuration is ignored here, whereas the real call keeps it for the client it
        /// builds.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();
        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public void SignOut() => user.signInAsked = false;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Achievements[achievementID] = progress;
            callback(user.authenticated);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            callback(user.authenticated);
        }
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Increments[achievementID] = (Increments.TryGetValue(achievementID, out int n) ? n : 0) + steps;
            callback(user.authenticated);
        }

        /// <summary>
        /// Only logs the recorded values, whereas the real plug-in opens the Play Games
        /// achievements screen.
        /// </summary>
        public void ShowAchievementsUI() =>
            Debug.Log("Play Games achievements: " + string.Join(", ", Achievements.Select(a => a.Key + " " + a.Value).Concat(Increments.Select(i => i.Key + " +" + i.Value))));
        public void ShowLeaderboardUI(string leaderboardId) =>
            Debug.Log("Play Games leaderboard " + leaderboardId + ": " + (Scores.TryGetValue(leaderboardId, out long s) ? s.ToString() : "no score"));
    }
}
