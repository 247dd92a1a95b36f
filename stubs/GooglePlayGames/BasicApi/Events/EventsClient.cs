// Stand-in for the Play Games plug-in's events client: the signed-in player's event steps count toward the accepted quests.
namespace GooglePlayGames.BasicApi.Events
{
    public class EventsClient
    {
        private readonly PlayGamesPlatform platform;

        internal EventsClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
            if (!platform.Allowed("IncrementEvent", null)) return;
            platform.Quests.Progress(eventId, stepsToIncrement);
        }
    }
}
