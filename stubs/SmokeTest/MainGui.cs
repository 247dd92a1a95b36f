// Stand-in for the Play Games plug-in's smoke-test quest screen: hands the service's quests to the quests panel; its quest UIs draw nothing.
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.OurUtils;
using UnityEngine;

namespace SmokeTest
{
    public class MainGui : MonoBehaviour
    {
        public void _fetchAllQuest()
        {
            PlayGamesPlatform service = PlayGamesPlatform.Instance;
            if (!service.Allowed("FetchAllQuests", null)) return;
            PlayGamesHelperObject.RunOnGameThread(() =>
            {
                quests panel = FindObjectOfType<quests>();
                if (!panel) return;
                foreach (Quest quest in service.Quests.All)
                {
                    // The panel marks 1 (completed: red, overlay) and 2 (accepted: white).
                    int mark = quest.State == QuestState.Completed ? 1 : quest.State == QuestState.Accepted ? 2 : 0;
                    panel.buttonPrefab(quest.Name, quest.Id, quest.BannerUrl, quest.Description, mark);
                }
            });
        }

        public void _ShowSingleQuestUI(string id)
        {
            if (!PlayGamesPlatform.Instance.Allowed("ShowSpecificQuestUI", null)) return;
            Quest quest = PlayGamesPlatform.Instance.Quests.Find(id);
            if (quest == null)
            {
                Debug.LogWarning("Quest UI: no quest " + id);
                return;
            }
            Debug.Log("Quest UI: " + Describe(quest));
            // The tap on the quest stands for the UI's accept button.
            PlayGamesPlatform.Instance.Quests.Accept(quest);
        }

        public void showAllQ()
        {
            if (!PlayGamesPlatform.Instance.Allowed("ShowAllQuestsUI", null)) return;
            foreach (Quest quest in PlayGamesPlatform.Instance.Quests.All) Debug.Log("Quests UI: " + Describe(quest));
        }

        private static string Describe(Quest quest)
        {
            return quest.Id + " \"" + quest.Name + "\" " + quest.State + " " + quest.CurrentCount + "/" + quest.TargetCount;
        }
    }
}
