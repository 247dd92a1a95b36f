using UnityEngine;
using System.Collections;

/// <summary>
/// Menu panels on "ScreenPanels". levelHolder calls SetupGo when the menu is reached again after
/// the first start, that is after a mission: the mission select and the stats bar come back for
/// the world that was played, with the mission results screen over them.
/// </summary>
public class MenuControl : MonoBehaviour
{
    public static bool pause;
    public GameObject mainMenu;
    public GameObject hudMenu;
    public GameObject statistics;

    IEnumerator Start()
    {
        // Cleared a frame later, after levelHolder's Start has read it for this showing.
        yield return null;
        GamePrefs.firstStart = false;
    }

    public void SetupGo()
    {
        hudMenu.SetActive(true);
        mainMenu.SetActive(true);
        statistics.SetActive(true);
    }
}
