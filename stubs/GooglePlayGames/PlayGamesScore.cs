// Stand-in for the Play Games plug-in's leaderboard score: one reported score of a player.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesScore : IScore
    {
        internal PlayGamesScore(string leaderboardID, long value, string userID, DateTime date)
        {
            this.leaderboardID = leaderboardID;
            this.value = value;
            this.userID = userID;
            this.date = date;
        }

        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID { get; private set; }
        public DateTime date { get; private set; }
        public string formattedValue { get { return value.ToString(); } }
    }
}
