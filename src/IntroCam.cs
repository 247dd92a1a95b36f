/*
 * Plays an intro camera. Awake calls FilmStart on a SimpleBlit added to the first child. Start
 * waits for "HUD Control", registers this object with its HUDControl, and TimeDisable switches the
 * intro off after six seconds. A saved LastCheckPoint, while ScreenManager.roomYes is false, skips
 * the intro at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class IntroCam : MonoBehaviour
{

    public float timeToDisable;

    public bool dontDestroy = false;
    Texture2D lut;
    private void Awake()
    {
        GameObject go = gameObject.transform.GetChild(0).gameObject;
        go.AddComponent<SimpleBlit>().FilmStart();
    }
    IEnumerator Start()
    {

        //auto disable  Intro  if we are in game and restart new scene

        if (PlayerPrefs.HasKey("LastCheckPoint") && !(ScreenManager.roomYes))
        {
            HUDControl.introTime = 0f;
            if (!dontDestroy)
            {
                PlayerPrefs.DeleteKey("LastCheckPoint");
                PlayerPrefs.Save();
                Destroy(this.gameObject);
            }
            // Deactivating the object stops its coroutines, so the rest of Start does not run in
            // this case.
            gameObject.SetActive(false);
        }
        timeToDisable = 6f;
        yield return new WaitForSeconds(.5f);

        while (!(GameObject.Find("HUD Control")))
        {
            yield return new WaitForSeconds(.5F);
        }
        GameObject go = GameObject.Find("HUD Control");
      go.GetComponent<HUDControl>().IntroCam = gameObject;

        StartCoroutine("TimeDisable");

    }

    IEnumerator TimeDisable()
    {
        HUDControl.introTime = 5f;
        yield return new WaitForSeconds(timeToDisable);
        gameObject.SetActive(false);

        if (!dontDestroy)
        {
            Destroy(this.gameObject);
        }
    }


}
