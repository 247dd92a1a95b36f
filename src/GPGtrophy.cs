/*
 * Drives one achievement's reward button. achNum indexes the shared flags in
 * GamePrefs.collectedAchivements, where 1 means already claimed. On the first claim it asks the
 * LoadGPGachivements on RootObj to prepare the reward panel for AchId. It then marks the slot,
 * saves the whole array and locks the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPGtrophy : MonoBehaviour
{
    public RawImage AchImg;
    public string AchId;
    public GameObject collectButton;
    public GameObject RootObj;
    public int achNum;
    private void Start()
    {
        if(GamePrefs.collectedAchivements [achNum] == 1)
        {
            collectButton.SetActive(false);
            Debug.Log("Collected" + AchId);
        }
        else
        {
            // Unclaimed trophies become clickable here. Claimed ones only lose their collect
            // button.
            GetComponent<Button>().interactable = true;
        }
    }
    public void rewardForThisAch()
    {
        if (GamePrefs.collectedAchivements [achNum] == 1) {
            collectButton.SetActive(false);
            GetComponent<Button>().interactable = false;
            Debug.Log("Collected" + AchId);
        } else {
            RootObj.GetComponent<LoadGPGachivements>().PrepareRewardPanel(AchId);
            collectButton.SetActive(false);
            GamePrefs.collectedAchivements [achNum] = 1;

            PlayerPrefsX.SetIntArray("collectedAchivements", GamePrefs.collectedAchivements);
            GetComponent<Button>().interactable = false;
            Debug.Log("Collected" + AchId);
        }
        
    }

}
