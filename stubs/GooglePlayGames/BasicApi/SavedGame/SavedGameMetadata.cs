// Stand-in for the Play Games plug-in's saved-game metadata: one save's name, description and played time.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public class SavedGameMetadata : ISavedGameMetadata
    {
        internal SavedGameMetadata(string filename, string description, TimeSpan played, bool open)
        {
            Filename = filename;
            Description = description;
            TotalTimePlayed = played;
            IsOpen = open;
        }

        public bool IsOpen { get; internal set; }
        public string Filename { get; private set; }
        public string Description { get; private set; }
        public TimeSpan TotalTimePlayed { get; private set; }
    }
}
