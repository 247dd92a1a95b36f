using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene flow, on "_GamePrefs" (kept across loads): the loading scene first, whose
/// LoadingSceneManager shows the background and tip, then the level with the player scene added,
/// or the menu.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public static bool roomYes;
    public static string loadingScene = "LoadingScene";
    public static string playerScene = "Player";
    public static string masterScene = "_MasterLevel";
    // Colour look-up tables for the mission camera, picked by SmoothMouseLook.
    public Texture2D[] text2d;

    public void StartLoading(string sceneName)
    {
        StopAllCoroutines();
        StartCoroutine(Loading(sceneName, true));
    }

    public void LoadMaster()
    {
        StopAllCoroutines();
        StartCoroutine(Loading(masterScene, false));
    }

    IEnumerator Loading(string sceneName, bool withPlayer)
    {
        yield return SceneManager.LoadSceneAsync(loadingScene);
        // One frame on the loading screen so its Start runs before it is replaced.
        yield return null;
        yield return SceneManager.LoadSceneAsync(sceneName);
        // The player scene is added after the level, whose scripts wait for "HUD Control".
        if (withPlayer)
        {
            yield return SceneManager.LoadSceneAsync(playerScene, LoadSceneMode.Additive);
        }
    }
}
