/*
 * Sets up one mission button on the level map. OnEnable compares FakeMissionInt with
 * GamePrefs.missionProgress, or with MissionsMax in debug mode, to pick one of three looks. These
 * are the next mission, a completed one with stars from GamePrefs.star1 to star3, or a locked one
 * with no number, stars or boss portrait. Button sprites come from the levelHolder on the root
 * transform. loadSelectedLevel makes this mission the current and selected one and saves both, and
 * LateUpdate moves the selection marker whenever currentMission changes.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class levelButton : MonoBehaviour
{
    public Image buttonImage;
    /// <summary>
    /// Index into GameSettings.instanceGS.AllZombies; that entry's CharacterDamage.anfas sprite
    /// becomes the portrait once the mission is open.
    /// </summary>
    public int npctotalboss;
    /// <summary>
    /// Only checked for 0, which labels the button Tutorial in standard missions.
    /// </summary>
    public int ButtonInt;
    /// <summary>
    /// Mission number compared with progress and currentMission, and the index into the star
    /// arrays.
    /// </summary>
    public int FakeMissionInt;
    public GameObject selectedmission;
    public static bool updwn;

    public GameObject star1;
    public GameObject star2, star3;
    public GameObject panelMaster;
    public GameObject bliss;
    public GameObject Spacer;
    public Text levelcounter;
    public GamePrefs _gamePrefs;
    public GameObject Frame;
    public Image portrait;
    public scrollRectScript scrollF;

    /// <summary>
    /// The currentMission that LateUpdate last reacted to. It starts at 0, so a nonzero
    /// currentMission refreshes the marker on the first LateUpdate.
    /// </summary>
    int seenMission;
    Color counterColor;

    void Awake()
    {
        // The label's own colour, given back when a locked (grey) button opens.
        counterColor = levelcounter.color;
    }

    void OnEnable()
    {
        int progress = GamePrefs.missionProgress;

        // Debug mode shows every mission below MissionsMax as completed and MissionsMax as the
        // next one.
        if (GameSettings.debuger)
        {
            progress = GamePrefs.MissionsMax;
        }
        if (FakeMissionInt == GamePrefs.currentMission)
        {
            selectedmission.SetActive(true);
        }
        else
        {
            selectedmission.SetActive(false);
        }
        Spacer.SetActive(false);
        bliss.SetActive(false);
        // Example: progress 5 makes button 5 the next mission (buttonSprite[1], grey stars, bliss
        // shown), button 3 completed and button 7 locked.
        if (FakeMissionInt == progress)
        {
            buttonImage.sprite = transform.root.GetComponent<levelHolder>().buttonSprite[1];
            bliss.SetActive(true);
            GetComponent<Button>().interactable = true;
            star1.GetComponent<Image>().color = Color.gray;
            star2.GetComponent<Image>().color = Color.gray;
            star3.GetComponent<Image>().color = Color.gray;
            star1.GetComponent<Image>().enabled = true;
            star3.GetComponent<Image>().enabled = true;
            star2.GetComponent<Image>().enabled = true;
            levelcounter.text = FakeMissionInt + "";
            levelcounter.color = counterColor;
            if (Frame.activeSelf)
            {
                // The portrait is swapped by sprite name, so it only changes while the placeholder
                // is still shown.
                if (portrait.sprite.name == "unknownzombie")
                {
                    portrait.sprite = GameSettings.instanceGS.AllZombies[npctotalboss].GetComponent<CharacterDamage>().anfas;
                }
            }
        }
        else if (FakeMissionInt < progress)
        {
            buttonImage.sprite = transform.root.GetComponent<levelHolder>().buttonSprite[0];
            levelcounter.text = "" + FakeMissionInt + "";
            levelcounter.color = counterColor;
            GetComponent<Button>().interactable = true;
            star1.GetComponent<Image>().enabled = true;
            star3.GetComponent<Image>().enabled = true;
            star2.GetComponent<Image>().enabled = true;
            star1.GetComponent<Image>().color = Color.gray;
            star3.GetComponent<Image>().color = Color.gray;
            star2.GetComponent<Image>().color = Color.gray;
            // Both branches colour the stars the same way; only the non-sniper branch also swaps
            // in the boss portrait.
            if (GamePrefs._gameState == GamePrefs.GameState.SniperMission)
            {
                // Each star array must be longer than FakeMissionInt, or this indexing throws.
                if (GamePrefs.star1[FakeMissionInt])
                {
                    star1.GetComponent<Image>().color = Color.yellow;
                }
                else
                {
                    star1.GetComponent<Image>().color = Color.gray;
                }
                if (GamePrefs.star2[FakeMissionInt])
                {
                    star2.GetComponent<Image>().color = Color.yellow;
                }
                else
                {
                    star2.GetComponent<Image>().color = Color.gray;
                }
                if (GamePrefs.star3[FakeMissionInt])
                {
                    star3.GetComponent<Image>().color = Color.yellow;
                }
                else
                {
                    star3.GetComponent<Image>().color = Color.gray;
                }
            }
            else
            {
                if (GamePrefs.star1[FakeMissionInt])
                {
                    star1.GetComponent<Image>().color = Color.yellow;
                }
                else
                {
                    star1.GetComponent<Image>().color = Color.gray;
                }
                if (GamePrefs.star2[FakeMissionInt])
                {
                    star2.GetComponent<Image>().color = Color.yellow;
                }
                else
                {
                    star2.GetComponent<Image>().color = Color.gray;
                }
                if (GamePrefs.star3[FakeMissionInt])
                {
                    star3.GetComponent<Image>().color = Color.yellow;
                }
                else
                {
                    star3.GetComponent<Image>().color = Color.gray;
                }
                if (Frame.activeSelf)
                {
                    if (portrait.sprite.name == "unknownzombie")
                    {
                        portrait.sprite = GameSettings.instanceGS.AllZombies[npctotalboss].GetComponent<CharacterDamage>().anfas;
                    }
                }
            }
            // Only completed buttons show the spacer.
            Spacer.SetActive(true);
            // The spacer is set to 55 or 120 degrees, the same on every OnEnable.
            if (FakeMissionInt % 2 == 0)
            {
                Spacer.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 55);
            }
            else
            {
                Spacer.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 120);
            }
        }
        else
        {
            // Locked: no number, grey label, no stars, not clickable, and a revealed portrait goes
            // back to GameSettings.instanceGS.unknownZombie.
            buttonImage.sprite = transform.root.GetComponent<levelHolder>().buttonSprite[2];
            levelcounter.text = "";
            levelcounter.color = Color.grey;
            GetComponent<Button>().interactable = false;
            star1.GetComponent<Image>().enabled = false;
            star3.GetComponent<Image>().enabled = false;
            star2.GetComponent<Image>().enabled = false;
            if (Frame.activeSelf)
            {
                if (portrait.sprite.name != "unknownzombie")
                {
                    portrait.sprite = GameSettings.instanceGS.unknownZombie;
                }
            }
        }
        // Even numbers move panelMaster's anchors to (0.5, 0.2); odd ones keep the anchors they
        // already have. A negative odd number gives -1 here, so it is treated as even.
        if (FakeMissionInt % 2 != 1)
        {
            panelMaster.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.2f);
            panelMaster.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.2f);
        }
        // Runs after the state branches, so the Tutorial label replaces any number set above, even
        // on a locked button.
        if (ButtonInt == 0 && GamePrefs._gameState == GamePrefs.GameState.StandardMission)
        {
            levelcounter.text = "Tutorial";
        }
        if (FakeMissionInt == GamePrefs.currentMission)
        {
            selectedmission.SetActive(true);
        }
        else
        {
            selectedmission.SetActive(false);
        }
    }
    /// <summary>
    /// The marker check runs against the currentMission from before this click; on the next
    /// LateUpdate every button sees the new value and moves its marker.
    /// </summary>
    public void loadSelectedLevel()
    {
        if (FakeMissionInt == GamePrefs.currentMission)
        {
            selectedmission.SetActive(true);
        }
        else
        {
            selectedmission.SetActive(false);
        }

        GamePrefs.currentMission = FakeMissionInt;

        GamePrefs._selectedMission = FakeMissionInt;

        // Both values are stored under their own PlayerPrefs keys, so they can be read back once
        // PlayerPrefs is saved.
        PlayerPrefs.SetInt("_selectedMission", GamePrefs._selectedMission);
        PlayerPrefs.SetInt("currentMission", GamePrefs.currentMission);
        scrollF.SelectButton();
    }
    void waitLoad()
    {
        GamePrefs._selectedMission = FakeMissionInt;
    }
    void O1nEnable()
    {
        if (FakeMissionInt == GamePrefs.currentMission)
        {
            selectedmission.SetActive(true);
        }
        else
        {
            selectedmission.SetActive(false);
        }
    }
    void Disable()
    {
        selectedmission.SetActive(false);
    }
    /// <summary>
    /// Acts only when currentMission has changed since the last check, so a click on one button
    /// updates the markers of all buttons.
    /// </summary>
    void LateUpdate()
    {
        if(seenMission!=GamePrefs.currentMission){
            seenMission=GamePrefs.currentMission;
            if (FakeMissionInt == GamePrefs.currentMission)
            {
                selectedmission.SetActive(true);
            }
            else
            {
                selectedmission.SetActive(false);
            }
        }
    }
}
