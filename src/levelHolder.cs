/*
 * Runs the mission-select menu. It makes sure the persistent "_GamePrefs" object exists, builds a
 * level button for each mission, sets the game state when a world is picked and starts the chosen
 * mission through ScreenManager. It also checks androidCall every five seconds to show or hide the
 * video reward buttons and hands out the video reward through RewardPanel. Static fields on
 * GamePrefs and GameSettings carry the chosen world, mission and controls into the level scene,
 * where LevelManger reads them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class levelHolder : MonoBehaviour
{

    public Transform buttonHolder;
    public GamePrefs _gamePrefs;
    public GameObject myPrefab;
    bool awakeining;
    public Color[] buttonColors;
    public Sprite[] buttonSprite;
    public GameObject stndBy;
    public GameObject questsGO;
    public GameObject GooglePanel;
    public GameObject GamePrefsPrefab;
    public GameObject RewardPanel;
    public GameObject videorewardplus;
    public GameObject mainMenu;
    public GameObject hudMenu;
    public GameObject sniperWorldButton;
    public GameObject World4Button;
    public GameObject purchaseError;
    public GameObject[] lvl0lock;
    public GameObject VideoRewardMainButton, VideoRewardMissionSelectButton;
    public Text VideoRewardCount;
    public Sprite unknownZombie;
    public GameObject fadeout;
    public GameObject fadein;
    void OnEnable()
    {

        // Runs on each enable, so every time the menu is shown it gets a new fade-in copy.
        _Fadein();


    }
    void Awake()
    {
        if (!GameObject.Find("_GamePrefs"))
        {
            GameObject go = Instantiate(GamePrefsPrefab);
            go.name = "_GamePrefs";

        }
        else
        {
            // Repoints the field to the live object. When a copy is made instead, the field keeps
            // the prefab, and buildButtons then reads AllZombies from the prefab.
            GamePrefsPrefab = GameObject.Find("_GamePrefs");
        }

    }
    IEnumerator Start()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // Menu setup through MenuControl is skipped when GamePrefs.firstStart is set.
        if (!GamePrefs.firstStart)
        {
            Debug.Log("!SetupGo");
            GameObject.Find("ScreenPanels").GetComponent<MenuControl>().SetupGo();
            
        }
        yield return new WaitForSeconds(0.01f);
        Debug.Log("!buildButtons");
        buildButtons();
        // Having a backup weapon makes the sniper and world-4 buttons clickable; they are never
        // made non-interactive here.
        if (GamePrefs.currentWeapon2 != 0)
        {
            sniperWorldButton.GetComponent<Button>().interactable = true;
            World4Button.GetComponent<Button>().interactable = true;
        }
        VideoRewardMainButton.SetActive(false);
        // The first check runs after 2 seconds and then every 5 seconds for as long as this
        // component is active.
        InvokeRepeating("VideoRewardPanelHome", 2, 5);

    }

    //VIDEO REWARD BUTTONS
    public void VideoRewardPanelHome()
    {
        if (androidCall.imaRewardVideo)
        {
            // GetInt falls back to 5 when "videoreward" has never been saved.
            VideoRewardCount.text = "watch " + PlayerPrefs.GetInt("videoreward", 5).ToString() + " more times to get 2 gold";



            // The analytics event is sent only when the main button goes from hidden to shown, not
            // on every five-second check.
            if (!VideoRewardMainButton.activeSelf)
            {
                androidCall.flurryMap("RewardDugmePrikazano!!pozicija***main");
            }
            VideoRewardMainButton.SetActive(true);
            VideoRewardMissionSelectButton.SetActive(true);
        }
        else
        {
            VideoRewardMainButton.SetActive(false);
            VideoRewardMissionSelectButton.SetActive(false);

        }
    }
    public void _ShowRewardVideoHome()
    {
        VideoRewardMainButton.SetActive(false);
        GameObject.Find("Ads").GetComponent<androidCall>().showVideoForBroji(true, "main");
    }

    public void rewardForVideo()
    {
        GameObject rewardPanel = GameObject.Find("Canvas").GetComponent<levelHolder>().RewardPanel;
        // The video reward is fixed at 1 money and 1 gold, passed to RewardPanel, which then opens
        // with the "Video reward" title.
        rewardPanel.GetComponent<RewardPanel>().RewardMoney(1);
        rewardPanel.GetComponent<RewardPanel>().RewardGold(1);


        rewardPanel.GetComponent<RewardPanel>().ShowPanel("Video reward");

    }

    void buildButtons()
    {
        Debug.Log("!buildButtons");


        // Builds MissionsMax buttons. Level numbers run 0, 1, 2 and so on, wrapping to 1 after
        // totalMissions; with totalMissions 3 and MissionsMax 6 the ButtonInt values are 0, 1, 2,
        // 3, 1, 2.
        int totalButtons = GamePrefs.MissionsMax;

        int missionIndex = 0;
        int currentLevel = 0;
        int bossInt = 1;
        int BossCounter = 4;
        while (missionIndex < totalButtons)
        {
            GameObject button = Instantiate(myPrefab);
            button.transform.SetParent(buttonHolder.transform, false);


            if (currentLevel > GamePrefs.totalMissions)
            {
                currentLevel = 1;
            }

            button.GetComponent<levelButton>().FakeMissionInt = missionIndex;
            button.GetComponent<levelButton>().ButtonInt = currentLevel;
            button.name = "Level" +missionIndex;

            // Every fourth button (indices 3, 7, 11 and so on) is a boss button with bossInt 1, 2,
            // 3 and so on. The frame is shown only while AllZombies has more than bossInt + 1
            // entries, but bossInt advances either way.
            BossCounter--;
            if (BossCounter <= 0)
            {

                if (GamePrefsPrefab.GetComponent<GameSettings>().AllZombies.Length > bossInt + 1)
                {
                    button.GetComponent<levelButton>().npctotalboss = bossInt;
                    button.GetComponent<levelButton>().Frame.SetActive(true);

                }
                bossInt++;
                BossCounter = 4;
            }
            button.SetActive(true);
            missionIndex++;
            currentLevel++;
        }
        // The template is switched off after cloning, so it stays out of view while the copies
        // made from it are active.
        myPrefab.SetActive(false);
        awakeining = true;
    }

    public void destroyButtons()
    {
        foreach (Transform child in buttonHolder)
        {
            // Inactive children, including a switched-off template, are kept; Destroy is deferred,
            // so old buttons remain until the end of the frame while the new ones are built.
            if (child.gameObject.activeSelf == true)
            {
                Destroy(child.gameObject);
            }

        }
        buildButtons();
    }
    public void PlaySelectedMission()
    {
        _gamePrefs = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>();
        int displayedLevel = 0;

        int missionInt = 0;
        // Steps displayedLevel the same way buildButtons wraps levels, so it matches the level shown on
        // the selected button.
        while (missionInt < GamePrefs.currentMission)
        {
            missionInt++;
            displayedLevel++;
            if (displayedLevel > GamePrefs.totalMissions)
            {
                displayedLevel = 1;
            }
        }
        // An empty backup slot (0) paired with a real primary weapon gets weapon 2, which is
        // marked as owned and equipped before loading.
        if (GamePrefs.currentWeapon2 != GamePrefs.currentWeapon1 && GamePrefs.currentWeapon2 == 0)
        {
            GamePrefs.OwnedWeapons[2] = true;
            GamePrefs.currentWeapon2 = 2;
        }
        // StartLoading is called on the live "_GamePrefs" object with the "CityHuge" scene for
        // every mission type.
        _gamePrefs.GetComponent<ScreenManager>().StartLoading("CityHuge");

    }
    public void _FadeOut()
    {
        GameObject tmpFade = Instantiate(fadeout);
        tmpFade.transform.SetParent(this.transform, false);
    }
    public void _Fadein()
    {
        GameObject tmpFade = Instantiate(fadein);
        tmpFade.transform.SetParent(this.transform, false);
    }
    public void SelectMapType(int i)
    {
        // Case 2 leaves the current game state unchanged, and any value not listed selects world4.
        switch (i)
        {

            case 0:
                GamePrefs._gameState = GamePrefs.GameState.StandardMission;
                break;
            case 1:
                GamePrefs._gameState = GamePrefs.GameState.SniperMission;
                break;
            case 2:
                break;
            case 3:
                GamePrefs._gameState = GamePrefs.GameState.world4;
                break;
            case 4:
                GamePrefs._gameState = GamePrefs.GameState.TestWeapon;
                break;

            default:
                GamePrefs._gameState = GamePrefs.GameState.world4;
                break;

        }

        GamePrefs.currentMission = 0;
        GamePrefs._selectedMission = 0;
        // The selected and current mission both start at the progress that getMissionProgress
        // returns, after being cleared to 0.
        GamePrefs.missionProgress = GamePrefs.getMissionProgress();
        GamePrefs._selectedMission = GamePrefs.missionProgress;
        GamePrefs.currentMission = GamePrefs.missionProgress;
        GamePrefs.getStarsCount();
        hudMenu.SetActive(true);
        mainMenu.SetActive(true);


        androidCall.callAdvertismentString("WorldSelected");
    }
    public void _sendAdRequest(string adPlace)
    {
        androidCall.callAdvertismentString(adPlace);
    }
    public void _openUrl(string url)
    {
        Application.OpenURL(url);
    }

    public void _ControlsSetup(int type)
    {
        // 1 and any unknown value choose simple controls, 2 chooses the joystick and 3 keeps the
        // current setting. LevelManger uses the joystick layout only in standard missions.
        switch (type)
        {
            case (1):
                GameSettings._GameControlls = GameSettings.GameControlls.simple;
                break;
            case (2):
                GameSettings._GameControlls = GameSettings.GameControlls.joystickMobile;
                break;
            case (3):

                break;

            default:
                GameSettings._GameControlls = GameSettings.GameControlls.simple;
                break;

        }

    }
}
