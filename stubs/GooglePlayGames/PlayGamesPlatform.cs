// Stand-in for the Google Play Games plug-in (a sign-in and games service; not its code): a local games service.
// Signing in always succeeds; while signed in, achievements, increments and best scores are recorded here and
// printed, and each call answers true; signed out, nothing is recorded and each call answers false.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform _instance;
        readonly Dictionary<string, double> _achievements = new Dictionary<string, double>();
        readonly Dictionary<string, int> _steps = new Dictionary<string, int>();
        readonly Dictionary<string, long> _bestScores = new Dictionary<string, long>();

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance => _instance ??= new PlayGamesPlatform();

        public bool IsSignedIn { get; internal set; }
        public IReadOnlyDictionary<string, double> Achievements => _achievements;
        public IReadOnlyDictionary<string, int> AchievementSteps => _steps;
        public IReadOnlyDictionary<string, long> BestScores => _bestScores;
        public ILocalUser localUser => new BasicApi.PlayGamesLocalUser(this);

        /// <summary>Makes this service the one that UnityEngine.Social hands on to.</summary>
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        /// <summary>Stand-in only: a new, signed-out service with nothing recorded.</summary>
        public static void Reset()
        {
            _instance = null;
            UnityEngine.Social.Active = null;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (IsSignedIn)
            {
                _achievements[achievementID] = progress;
                Console.WriteLine("[games] achievement " + achievementID + " at " + progress + "%");
            }
            callback?.Invoke(IsSignedIn);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (IsSignedIn)
            {
                _steps[achievementID] = (_steps.TryGetValue(achievementID, out var s) ? s : 0) + steps;
                Console.WriteLine("[games] achievement " + achievementID + " now " + _steps[achievementID] + " steps");
            }
            callback?.Invoke(IsSignedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (IsSignedIn)
            {
                if (!_bestScores.TryGetValue(board, out var best) || score > best) _bestScores[board] = score;
                Console.WriteLine("[games] score " + score + " on " + board + ", best " + _bestScores[board]);
            }
            callback?.Invoke(IsSignedIn);
        }

        public void ShowAchievementsUI() => Console.WriteLine("[games] achievements shown: " + _achievements.Count + " unlocked");

        public void ShowLeaderboardUI() => Console.WriteLine("[games] all leaderboards shown");

        public void ShowLeaderboardUI(string leaderboardId) =>
            Console.WriteLine("[games] leaderboard " + leaderboardId + " shown, best " + (_bestScores.TryGetValue(leaderboardId, out var best) ? best.ToString() : "none"));

        public void SignOut()
        {
            IsSignedIn = false;
            Console.WriteLine("[games] signed out");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>The signed-in player of the local games service.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform _platform;
        public PlayGamesLocalUser(PlayGamesPlatform platform) { _platform = platform; }

        public void Authenticate(Action<bool> callback)
        {
            _platform.IsSignedIn = true;
            Console.WriteLine("[games] signed in");
            callback(true);
        }
    }
}
