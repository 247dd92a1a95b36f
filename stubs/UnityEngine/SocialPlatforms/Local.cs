// Stand-in for Unity's default social platform: this device has no game service, so nobody signs in and reports fail.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Refuses every sign-in and report, while Unity's own Local platform signs in a test user and
    /// keeps achievements and scores in memory.
    /// </summary>
    public class Local : ISocialPlatform
    {
        private readonly Impl.LocalUser user = new Impl.LocalUser();

        public ILocalUser localUser { get { return user; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Refuse("ReportProgress", callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback) { Refuse("ReportScore", callback); }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            Refuse("LoadAchievements", null);
            if (callback != null) callback(new IAchievement[0]);
        }

        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
            Refuse("LoadAchievementDescriptions", null);
            if (callback != null) callback(new IAchievementDescription[0]);
        }

        public void ShowAchievementsUI() { Refuse("ShowAchievementsUI", null); }

        public void ShowLeaderboardUI() { Refuse("ShowLeaderboardUI", null); }

        private static void Refuse(string call, Action<bool> callback)
        {
            Debug.LogWarning(call + ": the local user is not authenticated");
            if (callback != null) callback(false);
        }
    }
}
