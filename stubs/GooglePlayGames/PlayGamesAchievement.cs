// Stand-in for the Play Games plug-in's achievement: both the progress and the description of one reported achievement.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesAchievement : IAchievement, IAchievementDescription
    {
        private Texture2D icon;

        internal PlayGamesAchievement(string id)
        {
            this.id = id;
        }

        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get { return percentCompleted >= 100.0; } }
        public DateTime lastReportedDate { get; private set; }
        /// <summary>
        /// The title is the id, where the plug-in returns the title set in the console.
        /// </summary>
        public string title { get { return id; } }
        public string achievedDescription { get { return string.Empty; } }
        public Texture2D image { get { return icon ?? (icon = new Texture2D(64, 64)); } }

        internal void Report(double progress, DateTime when)
        {
            percentCompleted = Math.Max(percentCompleted, Math.Min(100.0, progress));
            lastReportedDate = when;
        }
    }
}
