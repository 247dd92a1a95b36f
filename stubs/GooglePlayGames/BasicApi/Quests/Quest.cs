// Stand-in for the Play Games plug-in's quest: one quest of the service, with a milestone counted from one event.
namespace GooglePlayGames.BasicApi.Quests
{
    public enum QuestState { Open = 2, Accepted = 3, Completed = 4 }

    public class Quest
    {
        internal Quest(string id, string name, string description, string bannerUrl, string eventId, ulong targetCount)
        {
            Id = id;
            Name = name;
            Description = description;
            BannerUrl = bannerUrl;
            EventId = eventId;
            TargetCount = targetCount;
            State = QuestState.Open;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string BannerUrl { get; private set; }
        public string EventId { get; private set; }
        public ulong CurrentCount { get; internal set; }
        public ulong TargetCount { get; private set; }
        public QuestState State { get; internal set; }
    }
}
