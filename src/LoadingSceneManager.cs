/*
 * Sets up the loading screen and sends one analytics event through androidCall.flurryMap. Start
 * applies the saved graphics quality, picks a background for the game state and a random tooltip,
 * then checks currentMissionValues.missionstarted. When it isn't 1, flurp sends the player's
 * totals; otherwise a failed mission tints the background red, the flag is cleared and callflury
 * sends the mission setup. Both events are one string of key/value pairs marked with "!!" and
 * "***".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadingSceneManager : MonoBehaviour
{
    public string[] toolTips;
    public Text tootlTip;
    public Sprite[] images;
    public Image Background;
    void Start()
    {
        // Passing true also applies the costly changes, such as anti-aliasing, that a quality
        // level switch can involve.
        QualitySettings.SetQualityLevel(GameSettings.graphicsQ, true);
        // Standard and sniper missions have their own backgrounds; every other state uses
        // images[2], so the array needs at least three entries.
        switch (GamePrefs._gameState)

        {
            case GamePrefs.GameState.StandardMission:
                Background.sprite = images[0];
                break;
            case GamePrefs.GameState.SniperMission:
                Background.sprite = images[1];
                break;
            default:
                Background.sprite = images[2];
                break;
        }
        
        // The integer Range excludes its upper bound, giving an index from 0 to Length - 1; an
        // empty array yields 0 and the lookup throws.
        tootlTip.text = toolTips[UnityEngine.Random.Range(0, toolTips.Length)];
        tootlTip.enabled=true;
        Background.enabled = true;
        if (currentMissionValues.missionstarted != 1)
        { Background.color = Color.white;
            flurp();
            
        }
        else {
            if(GamePrefs.lastMissionFailed) Background.color = Color.red;
            // Clearing the flag means the mission event is sent once for each time missionstarted
            // is set to 1.
            currentMissionValues.missionstarted = 0;
            callflury();
        }

    }

    void flurp()
    {
        // Integer division rounds money down to whole thousands, e.g. 12345 becomes 12 and then
        // 12000.
        int money1000 = GamePrefs.money / 1000;
        money1000 *= 1000;

        string TISLO = "PlyStat";
        // The "000" format pads to at least three digits, e.g. 7 becomes "007", while 1234 keeps
        // all four.
        TISLO += "!!total_gold***_" + GamePrefs.gold.ToString("000");
        TISLO += "!!total_money1000***_" + money1000.ToString(string.Empty);
        TISLO += "!!total_stars***_" + (GamePrefs.getStarsCount()).ToString("000");
        TISLO += "!!ply_level***_" + GamePrefs.PlayerLevel.ToString("000");
        TISLO += "!!GameServiceLogin***_" + Social.localUser.authenticated;
        TISLO += "!!VerzijaBazeNivoa***_" + PlayerPrefs.GetString("version");
        androidCall.flurryMap(TISLO);
    }
    void callflury()
    {
        string level="A_";
        // States without a case here, such as world4, keep the "A_" prefix.
        switch (GamePrefs._gameState)
        {
            case GamePrefs.GameState.StandardMission:
                level = "A_";
                break;
            case GamePrefs.GameState.DefendMission:
                level = "B_";
                break;
            case GamePrefs.GameState.SniperMission:
                level = "C_";
                break;
            case GamePrefs.GameState.TimeMission:
                level = "D_";
                break;
            case GamePrefs.GameState.TestWeapon:
                level = "T_";
                break;
               
        }
        // Assumes the "_GamePrefs" object already exists; otherwise Find returns null and the next
        // call throws.
        GameSettings GSetscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        string level2 = level;
        // The prefix plus the padded mission number forms the level key, e.g. a sniper mission 5
        // gives "C_005".
        level2 += GamePrefs.currentMission.ToString("000");
        string TISLO = "LevelStart!!level***";
        TISLO += level2;
        TISLO += "!!gunSlot1***_"+level2+"_"+GSetscomponent.getWname(GamePrefs.currentWeapon1);
        TISLO += "!!gunSlot2***_" + level2 + "_" + GSetscomponent.getWname(GamePrefs.currentWeapon2);
        // Each equipment slot index must be valid in InventorySprites, and the sprite's name is
        // sent as the item label.
        TISLO += "!!eqSlot1***_" + level2 + "_" + GSetscomponent.InventorySprites[GamePrefs.inventorySlot1].name;
        TISLO += "!!eqSlot2***_" + level2 + "_" + GSetscomponent.InventorySprites[GamePrefs.inventorySlot2].name;
        TISLO += "!!eqSlot3***_" + level2 + "_" + GSetscomponent.InventorySprites[GamePrefs.inventorySlot3].name;
        // GetInt falls back to 0 when "playagain" has never been saved.
        TISLO += "!!IzgubioIgraIsti***_" + level2 +"_" + PlayerPrefs.GetInt("playagain", 0);


        androidCall.flurryMap(TISLO);
    }
    public static void UnloadLoadingScene()
    {
        
    }


}
