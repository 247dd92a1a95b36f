// Stand-in for the Play Games plug-in's quests client: the service's quests; an accepted quest counts its event until the target.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Quests
{
    public class QuestsClient
    {
        private readonly List<Quest> quests = new List<Quest>();

        internal QuestsClient() { }

        public List<Quest> All { get { return new List<Quest>(quests); } }

        // Not in the plug-in: the host or a test defines a quest, as the game's console would (it starts Open).
        public Quest Add(string id, string name, string description, string bannerUrl, string eventId, ulong targetCount)
        {
            quests.RemoveAll(q => q.Id == id);
            Quest quest = new Quest(id, name, description, bannerUrl, eventId, targetCount);
            quests.Add(quest);
            return quest;
        }

        public Quest Find(string id)
        {
            return quests.Find(q => q.Id == id);
        }

        public bool Accept(Quest quest)
        {
            if (quest == null || quest.State != QuestState.Open) return false;
            quest.State = QuestState.Accepted;
            Debug.Log("Quest accepted: " + quest.Id);
            return true;
        }

        internal void Progress(string eventId, ulong steps)
        {
            foreach (Quest quest in quests)
            {
                if (quest.State != QuestState.Accepted || quest.EventId != eventId) continue;
                quest.CurrentCount = System.Math.Min(quest.TargetCount, quest.CurrentCount + steps);
                if (quest.CurrentCount >= quest.TargetCount) quest.State = QuestState.Completed;
            }
        }
    }
}
