// Stand-in for the Play Games plug-in's events client: counts the event steps the signed-in player reported.
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    public class EventsClient
    {
        private readonly PlayGamesPlatform platform;
        private readonly Dictionary<string, ulong> counts = new Dictionary<string, ulong>();

        internal EventsClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
            if (!platform.Allowed("IncrementEvent", null)) return;
            ulong count;
            counts[eventId] = (counts.TryGetValue(eventId, out count) ? count : 0) + stepsToIncrement;
            platform.Quests.Progress(eventId, stepsToIncrement);
        }
    }
}
