// Stand-in for the Play Games plug-in's saved-game metadata update: the description and played time to store.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        private SavedGameMetadataUpdate(Builder builder)
        {
            IsDescriptionUpdated = builder.description != null;
            UpdatedDescription = builder.description;
            IsPlayedTimeUpdated = builder.playedTime.HasValue;
            UpdatedPlayedTime = builder.playedTime;
        }

        public bool IsDescriptionUpdated { get; private set; }
        public string UpdatedDescription { get; private set; }
        public bool IsPlayedTimeUpdated { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            internal string description;
            internal TimeSpan? playedTime;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate(this);
            }
        }
    }
}
