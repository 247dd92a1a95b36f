/*
 * Shows the player's completed achievements as buttons and grants their rewards. oneTime asks the
 * Social API for achievement descriptions and the player's achievements and keeps them in static
 * arrays that every instance shares. OnEnable clears the list and, when the local user is signed
 * in, starts seeFinishAchivements. That coroutine waits for the descriptions and builds a
 * GPGtrophy button for each completed entry through ButtonsGet, then saves how many it found to
 * PlayerPrefs under "finishAch", the value CheckForNewAchivements compares against.
 * PrepareRewardPanel fills the reward fields and the panel for an achievement id, and claim adds
 * whatever those fields last held to GamePrefs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class LoadGPGachivements : MonoBehaviour
{
    /// <summary>
    /// Static, so the loaded arrays outlive this component and scene changes; null means the
    /// descriptions have not arrived yet, which oneTime and seeFinishAchivements both test.
    /// </summary>
    private static IAchievementDescription[] achievementDescriptions;
    private static IAchievement[] loadedAchievements;
    public Transform achRoom;
    public GameObject achivementPrefab, achivementDummy;
    public Text AchivemntPanelTittle;


    public Text achTittle;
    public Text achDescript;
    public RawImage achImage;

    bool loaded;
    /// <summary>
    /// Counts the completed entries found during one seeFinishAchivements pass; the pass resets it
    /// and saves the final value.
    /// </summary>
    int completedCount;
    /// <summary>
    /// A lock flag for the icon coroutines. Coroutines run on the main thread, so the check and the
    /// set cannot interleave between yields.
    /// </summary>
    bool working;
    public Sprite[] allInventory;
    public GameObject moneyPic;
    public Text moneyR;

    public GameObject goldPic;
    public Text goldR;

    public GameObject inventory1Pic;
    public Image inventory1Sprt;
    public Text inv1Name;
    public Text inv1Quantity;

    public GameObject inventory2Pic;
    public Image inventory2Sprt;
    public Text inv2Name;
    public Text inv2Quantity;

    public GameObject rewardPanel;
    public Text rewardPanelTittle;

    /// <summary>
    /// Filled by PrepareRewardPanel and read by claim, so claim grants the reward of the
    /// achievement whose panel was prepared last.
    /// </summary>
    int gold, money, inventory1, quant1, inventory2, quant2;
    public void oneTime()
    {
        // Only guards on the descriptions being null, and the callbacks arrive later, so a second
        // call before the first answer sends both requests again.
        if (achievementDescriptions == null)
        {

            // The callbacks only store the results; nothing waits on them here, and
            // seeFinishAchivements polls the static field until it is set.
            Social.LoadAchievementDescriptions((IAchievementDescription[] descriptions) =>
            {
                achievementDescriptions = descriptions;
            });
            Social.LoadAchievements((IAchievement[] achievements) =>
            {
                loadedAchievements = achievements;
            });
            
        }
    }
    /// <summary>
    /// Returns completed-now minus the saved count, e.g. 5 completed with 3 saved gives 2, and
    /// equal counts give 0. GetInt returns 0 for a missing key, so before any save every completed
    /// entry counts as new. A saved count larger than the current one gives a negative result, and
    /// null descriptions give 0.
    /// </summary>
    public static int CheckForNewAchivements()
    {
        if (achievementDescriptions != null)
        {
            int completedNow = 0;
            int completedSaved = PlayerPrefs.GetInt("finishAch");
            foreach (IAchievement achievement in achievementDescriptions)
            {
                if (achievement.completed)
                {
                    completedNow++;
                }
            }
            if (completedSaved != completedNow)
            {
                completedNow -= completedSaved;
                return completedNow;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }
    void OnEnable()
    {
        // Stops a listing pass that may still be running, so it cannot keep adding buttons to the
        // list that is about to be cleared.
        StopAllCoroutines();
        achivementDummy.SetActive(false);

        loaded = false;
        // Destroy takes effect at the end of the frame, and seeFinishAchivements waits 0.025 s
        // before adding buttons, so old and new buttons do not overlap.
        foreach (Transform child in achRoom.transform)
        {
            Destroy(child.gameObject);
        }
        achivementPrefab.SetActive(false);


        // Without a signed-in user nothing is loaded and the title only asks the player to sign
        // in.
        if (Social.localUser.authenticated)
        {
            loadDescriptions();
        }
        else
        {
            AchivemntPanelTittle.text = "Sign in to see achievement";
        }
    }
    /// <summary>
    /// Both branches start the same coroutine; the only difference is the loading title shown while
    /// the descriptions are still missing. It is started by name, which StopAllCoroutines in
    /// OnEnable also stops.
    /// </summary>
    void loadDescriptions()
    {

        if (achievementDescriptions == null)
        {
            AchivemntPanelTittle.text = "Loading achievement...";
            StartCoroutine("seeFinishAchivements");
            Debug.LogWarning("This should be seen only once");
        }

        else
        {
            StartCoroutine("seeFinishAchivements");
        }
    }
    /// <summary>
    /// Walks the descriptions in order and adds a button for each completed one.
    /// achievementNumber is its 1-based position, used as achNum.
    /// </summary>
    private IEnumerator seeFinishAchivements()
    {
        int achievementNumber = 0;
        completedCount = 0;
        yield return new WaitForSeconds(0.025f);
        // The descriptions load asynchronously (oneTime); waits until they have arrived.
        while (achievementDescriptions == null)
        {
            yield return new WaitForSeconds(0.1f);
        }
        string myAchievements = "My achievements:\n";
        foreach (IAchievement achievement in achievementDescriptions)
        {
            achievementNumber++;
            if (achievement.completed)
            {
                completedCount++;
                // Waiting on each ButtonsGet call, which may last up to ten seconds per icon, adds
                // the buttons one at a time in description order.
                yield return StartCoroutine(ButtonsGet(achievement.id, achievementNumber));
            }
        }
        // Reached only when the whole loop finishes. A pass stopped by OnEnable or by deactivating
        // the object leaves the saved count unchanged.
        PlayerPrefs.SetInt("finishAch", completedCount);
        PlayerPrefs.Save();
    }
    private IEnumerator ButtonsGet(string achId, int achNum)
    {

        Debug.Log("getAchivementButtons");
        // Each call goes through every description but acts only on the one whose id matches
        // achId.
        AchivemntPanelTittle.text = "Achievement";

        foreach (IAchievementDescription description in achievementDescriptions)
        {
            if (description.id == achId)
            {
                // A texture is not a yield instruction, so yielding it only waits one frame.
                yield return description.image;
                // Waits in 0.1 second steps, for at most 10 seconds, until the icon has downloaded
                // before the button is made; an icon that never comes leaves the button without one.
                float waited = 0f;
                while (description.image == null && waited < 10f)
                {
                    yield return new WaitForSeconds(0.1f);
                    waited += 0.1f;
                }
                achTittle.text = description.title;
                achDescript.text = description.achievedDescription;
                // The button is a copy of the inactive template, parented without keeping world
                // position and then switched on.
                GameObject go = Instantiate(achivementPrefab);
                go.transform.SetParent(achRoom.transform, false);
                go.SetActive(true);
                go.GetComponent<GPGtrophy>().AchId = achId;
                go.GetComponent<GPGtrophy>().achNum = achNum;
                achTittle.text = description.title;
                achDescript.text = description.achievedDescription;
                // Null here when the ten-second wait ran out before the icon arrived.
                go.GetComponent<GPGtrophy>().AchImg.texture = description.image;
            }

        }

    }

    /// <summary>
    /// Waits in 0.1 s steps while another icon coroutine holds the flag, then takes it, assigns the
    /// description's image after one frame and releases it.
    /// </summary>
    private IEnumerator WaitForLoad(RawImage img, IAchievementDescription descimage)
    {
        while (working)
        {
            yield return new WaitForSeconds(0.1f);
            Debug.Log("WORKING RUNING LATE");
        }
        working = true;

        yield return descimage.image;
        img.texture = descimage.image;

        working = false;
    }
    /// <summary>
    /// Unlike ButtonsGet, this writes AchId and achNum onto the template itself before copying it,
    /// so the copy inherits them. It then loads the icon in a separate coroutine without waiting.
    /// </summary>
    private void getCompleted(string achId, int achNum)
    {

        Debug.Log("getAchivementButtons");

        foreach (IAchievementDescription description in achievementDescriptions)
        {
            if (description.id == achId)
            {
                achivementPrefab.GetComponent<GPGtrophy>().AchId = achId;
                achivementPrefab.GetComponent<GPGtrophy>().achNum = achNum;
                achTittle.text = description.title;
                achDescript.text = description.achievedDescription;
                achImage.texture = description.image;
                GameObject go = Instantiate(achivementPrefab);
                go.transform.SetParent(achRoom.transform, false);
                go.SetActive(true);
                // Counts the entry here, so a pass using this path would not also count it
                // elsewhere.
                completedCount++;
                StartCoroutine(LoadFromUrl(go.GetComponent<GPGtrophy>().AchImg,description));
            }
        }

    }
    /// <summary>
    /// Same wait-take-assign-release sequence as WaitForLoad, writing the icon into the new
    /// button's AchImg.
    /// </summary>
    private IEnumerator LoadFromUrl(RawImage img, IAchievementDescription descimage)
    {
        while (working)
        {
            yield return new WaitForSeconds(0.1f);
            Debug.Log("WORKING RUNING LATE");
        }
        working = true;

        yield return descimage.image;
        img.texture = descimage.image;

        working = false;
    }
    private IEnumerator LoadImageFromUrl(string achId, int achNum)
    {
        foreach (IAchievementDescription description in achievementDescriptions)
        {
            if (description.id == achId)
            {
                achivementPrefab.GetComponent<GPGtrophy>().AchId = achId;
                achivementPrefab.GetComponent<GPGtrophy>().achNum = achNum;
                achTittle.text = description.title;
                achDescript.text = description.achievedDescription;
                yield return description.image;
                if (achImage.texture != null)
                {
                    achImage.texture = description.image;
                }
                // GamePrefs.collectedAchivements is indexed by the 1-based achNum, and any value
                // other than 1 swaps the description for the collect prompt.
                if (GamePrefs.collectedAchivements[achNum] != 1)
                {
                    achDescript.text = "Tap to collect reward!";
                }
                // The half-second pause runs before each copy, so buttons from this method appear
                // at least 0.5 s apart.
                yield return new WaitForSeconds(0.5f);






                GameObject go = Instantiate(achivementPrefab);
                go.transform.SetParent(achRoom.transform, false);
                go.SetActive(true);
            }
        }

    }

    public void PrepareRewardPanel(string achid)
    {

        // All six fields are cleared first so that amounts from an earlier achievement cannot leak
        // into this panel or into claim.
        gold = 0;
        money = 0;
        inventory1 = 0;
        quant1 = 0;
        inventory2 = 0;
        quant2 = 0;
        Debug.LogWarning(">>>>>>>>>>>>>>"+achid);

        // inventory1 and inventory2 are item indices into allInventory for the panel and into
        // GamePrefs.InventoryList in claim; quant1 and quant2 are their amounts. For example,
        // ACHIEVEMENT_ID_01 grants 2 of item 1 and 2 of item 5, and ACHIEVEMENT_ID_08 grants 1000
        // of item 7 plus 10 gold.
        switch (achid)
        {
            case "ACHIEVEMENT_ID_01":

                inventory1 = 1;
                quant1 = 2;
                inventory2 = 5;
                quant2 = 2;
                break;

            case "ACHIEVEMENT_ID_02":
                money = 20000;
                gold = 30;
                break;

            case "ACHIEVEMENT_ID_03":

                inventory1 = 5;
                quant1 = 20;
                gold = 10;
                break;
            case "ACHIEVEMENT_ID_04":

                inventory1 = 1;
                quant1 = 20;
                gold = 10;
                break;

            case "ACHIEVEMENT_ID_05":

                money = 30000;
                gold = 30;
                break;
            case "ACHIEVEMENT_ID_06":

                money = 20000;
                gold = 10;
                break;
            case "ACHIEVEMENT_ID_07":

                money = 20000;
                gold = 10;
                break;

            case "ACHIEVEMENT_ID_08":

                inventory1 = 7;
                quant1 = 1000;
                gold = 10;
                break;
            case "ACHIEVEMENT_ID_09":

                inventory1 = 7;
                quant1 = 2000;
                gold = 20;
                break;
            case "ACHIEVEMENT_ID_10":

                inventory1 = 7;
                quant1 = 9000;
                gold = 50;
                break;

            case "ACHIEVEMENT_ID_11":


                money = 1000;
                gold = 5;
                break;
            case "ACHIEVEMENT_ID_12":

                money = 5000;
                gold = 10;
                break;
            case "ACHIEVEMENT_ID_13":

                money = 50000;
                gold = 15;
                break;
            case "ACHIEVEMENT_ID_14":

                money = 50000;
                gold = 20;
                break;

            case "ACHIEVEMENT_ID_15":

                money = 1000;
                gold = 5;
                break;
            case "ACHIEVEMENT_ID_16":

                money = 7000;
                gold = 10;
                break;
            case "ACHIEVEMENT_ID_17":

                money = 75000;
                gold = 15;
                break;
            case "ACHIEVEMENT_ID_18":

                money = 100000;
                gold = 20;
                break;

            case "ACHIEVEMENT_ID_19":

                money = 2000;
                gold = 5;
                break;
            case "ACHIEVEMENT_ID_20":

                money = 10000;
                gold = 10;
                break;
            case "ACHIEVEMENT_ID_21":

                money = 1000;
                gold = 5;
                break;
            case "ACHIEVEMENT_ID_22":

                money = 7000;
                gold = 10;
                break;
            case "ACHIEVEMENT_ID_23":

                money = 20000;
                gold = 15;
                break;
            case "ACHIEVEMENT_ID_24":

                money = 50000;
                gold = 20;
                break;
            case "ACHIEVEMENT_ID_25":

                money = 1000;
                gold = 20;
                break;
            case "ACHIEVEMENT_ID_26":

                money = 10000;
                gold = 40;
                break;
            case "ACHIEVEMENT_ID_27":

                money = 50000;
                gold = 100;
                break;

            case "ACHIEVEMENT_ID_28":

                inventory1 = 5;
                quant1 = 50;
                inventory2 = 1;
                quant2 = 50;
                break;
            // An unknown id leaves every amount at zero, so the panel shows no reward pictures and
            // claim adds nothing.
            default:
                Debug.Log("Unknown achivement. Something went wrong!");
                break;

        }
        Debug.LogWarning("RewardPanelGO");
        // The panel is reached through the levelHolder on the object named "Canvas", so that
        // object must exist in the scene.
        GameObject go = GameObject.Find("Canvas").GetComponent<levelHolder>().RewardPanel;
        // Each reward picture is shown only for a positive amount and hidden otherwise, so
        // pictures left over from a previous reward are cleared.
        if (gold > 0)
        {
            goldR.text = gold.ToString();
            goldPic.SetActive(true);
        }
        else
        {
            goldPic.SetActive(false);
        }
        if (money > 0)
        {
            moneyR.text = money.ToString();
            moneyPic.SetActive(true);
        }
        else
        {
            moneyPic.SetActive(false);
        }
        if (quant1 > 0)
        {
            // allInventory must have an entry at the item index, and the sprite's name is used as
            // the item's display name.
            inventory1Sprt.sprite = allInventory[inventory1];
            inv1Name.text = inventory1Sprt.sprite.name.ToString();
            inv1Quantity.text = quant1.ToString();

            inventory1Pic.SetActive(true);
        }
        else
        {
            inventory1Pic.SetActive(false);
        }
        if (quant2 > 0)
        {
            inventory2Sprt.sprite = allInventory[inventory2];
            inv2Name.text = inventory2Sprt.sprite.name.ToString();
            inv2Quantity.text = quant2.ToString();

            inventory2Pic.SetActive(true);
        }
        else
        {
            inventory2Pic.SetActive(false);
        }

        // Used as the title when no loaded description has this id. foreach over a null array
        // throws, so the descriptions must already be loaded.
        string tittle = "Achievement reward";

        Debug.LogWarning(">>>>>2>>>>>>>>>");

        foreach (IAchievementDescription description in achievementDescriptions)
        {
            if (description.id == achid)
            {
                tittle = description.title;
            }
        }
        Debug.LogWarning(">>>>>3>>>>>>>>>");
        // The RewardPanel receives the same amounts as the pictures before ShowPanel opens it;
        // GamePrefs itself changes only in claim.
        if (money != 0)
        {
            go.GetComponent<RewardPanel>().RewardMoney(money);
        }
        if (gold != 0)
        {
            go.GetComponent<RewardPanel>().RewardGold(gold);
        }
        if (quant1 != 0)
        {
            go.GetComponent<RewardPanel>().RewardInventory(inventory1, quant1);
        }
        if (quant2 != 0)
        {
            go.GetComponent<RewardPanel>().RewardInventory(inventory2, quant2);
        }
        go.GetComponent<RewardPanel>().ShowPanel(tittle);

    }

    public void claim()
    {
        // Nothing is cleared here, so each call adds the same reward again. A reward without items
        // still touches InventoryList[0], adding 0.
        GamePrefs.gold += gold;
        GamePrefs.money += money;
        GamePrefs.InventoryList[inventory1] += quant1;
        GamePrefs.InventoryList[inventory2] += quant2;
        // Saving follows the additions so the new totals are included in the save.
        CloudSaver.AutoSaveForAll();

    }


}
