// Stand-in for Unity's social platform interfaces (the members the scripts use).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface IUserProfile
    {
        string userName { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; }
        string title { get; }
        string achievedDescription { get; }
        Texture2D image { get; }
    }

    public interface IScore
    {
        string userID { get; }
        DateTime date { get; }
        string formattedValue { get; }
    }
}
