// Stand-in for the Play Games plug-in's platform: a local player signs in and out; achievements, scores, quests (advanced by events) and saves are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.OurUtils;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform sInstance;

        private readonly PlayGamesLocalUser user;
        private readonly List<PlayGamesAchievement> achievements = new List<PlayGamesAchievement>();
        private readonly List<PlayGamesScore> scores = new List<PlayGamesScore>();
        private bool signedIn;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            user = new PlayGamesLocalUser(this);
            Events = new EventsClient(this);
            Quests = new QuestsClient();
            SavedGame = new SavedGameClient(this, configuration.EnableSavedGames);
        }

        public static PlayGamesPlatform Instance
        {
            get { return sInstance ?? (sInstance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration)); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (sInstance != null)
            {
                Debug.LogWarning("PlayGamesPlatform already initialized. Ignoring this call.");
                return;
            }
            sInstance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }
        public EventsClient Events { get; private set; }
        public QuestsClient Quests { get; private set; }
        public ISavedGameClient SavedGame { get; private set; }

        public bool IsAuthenticated() { return signedIn; }

        public void Authenticate(Action<bool> callback) { Authenticate(callback, false); }

        /// <summary>
        /// A non-silent sign-in always succeeds without any sign-in screen, and a silent one
        /// succeeds only if already signed in; the plug-in shows its sign-in UI, which can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            bool success = signedIn || !silent;
            PlayGamesHelperObject.RunOnGameThread(() =>
            {
                if (success) signedIn = true;
                if (callback != null) callback(success);
            });
        }

        // Not in the plug-in: the host or a test defines one of the game's achievements, as the game's console would (at 0%).
        public void AddAchievement(string id)
        {
            if (!achievements.Exists(a => a.id == id)) achievements.Add(new PlayGamesAchievement(id));
        }

        public void SignOut()
        {
            signedIn = false;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!Allowed("ReportProgress", callback)) return;
            PlayGamesAchievement achievement = achievements.Find(a => a.id == achievementID);
            if (achievement == null)
            {
                Debug.LogWarning("Unable to locate achievement " + achievementID);
                Answer(callback, false);
                return;
            }
            // Only a percentage is kept, while the plug-in turns it into a reveal, an unlock or
            // incremental steps.
            achievement.Report(progress, DateTime.Now);
            Answer(callback, true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Allowed("ReportScore", callback)) return;
            PlayGamesScore best = scores.Find(s => s.leaderboardID == board && s.userID == user.id);
            if (best == null || score > best.value)
            {
                scores.Remove(best);
                scores.Add(new PlayGamesScore(board, score, user.id, DateTime.Now));
            }
            Answer(callback, true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] list = signedIn ? achievements.ToArray() : new IAchievement[0];
            PlayGamesHelperObject.RunOnGameThread(() => callback(list));
        }

        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
            IAchievementDescription[] list = signedIn ? achievements.ToArray() : new IAchievementDescription[0];
            PlayGamesHelperObject.RunOnGameThread(() => callback(list));
        }

        public void LoadScores(string leaderboardId, Action<IScore[]> callback)
        {
            IScore[] list = signedIn
                ? scores.Where(s => s.leaderboardID == leaderboardId).OrderByDescending(s => s.value).ToArray()
                : new IScore[0];
            PlayGamesHelperObject.RunOnGameThread(() => callback(list));
        }

        public void ShowAchievementsUI()
        {
            if (!Allowed("ShowAchievementsUI", null)) return;
            // Logs the list instead of opening the plug-in's achievements screen.
            Debug.Log("Achievements UI: " + string.Join(", ", achievements.Select(a => a.id + " " + a.percentCompleted + "%")));
        }

        public void ShowLeaderboardUI()
        {
            if (!Allowed("ShowLeaderboardUI", null)) return;
            Debug.Log("Leaderboards UI: " + string.Join(", ", scores.Select(s => s.leaderboardID + " " + s.formattedValue)));
        }

        internal bool Allowed(string call, Action<bool> callback)
        {
            if (signedIn) return true;
            Debug.LogWarning(call + " can only be called after authentication.");
            Answer(callback, false);
            return false;
        }

        private static void Answer(Action<bool> callback, bool success)
        {
            if (callback != null) PlayGamesHelperObject.RunOnGameThread(() => callback(success));
        }
    }
}
