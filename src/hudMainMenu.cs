/*
 * Drives the main-menu HUD. OnEnable writes level, gold, money, experience and stars from
 * GamePrefs, then restarts a loop that every 1.5 seconds compares each shown number with its
 * GamePrefs value. Any change is animated by CountTo, and the shared counting flag lets only one
 * animation run at a time. The GPG methods are button handlers that forward to components on the
 * "GPGinit" object or to SmokeTest.MainGui; several have empty bodies.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class hudMainMenu : MonoBehaviour
{
    public AudioSource CoinAudio;
    public AudioClip audioCount;
    public Text Level;
    public Text Money;
    public Text Gold;
    public Text Experience;
    public Text stars;
    public Button rank;
    public Text usrName;
    public RawImage usrImage;
    /// <summary>
    /// Set in Start, so gpgQuestUI relies on Start having run.
    /// </summary>
    SmokeTest.MainGui smoketestComponentMainUI;

    public GameObject goldLight;

    private int score;


    /// <summary>
    /// True while a CountTo animation runs; Counter waits on it so experience, money and gold
    /// animate one after another.
    /// </summary>
    bool counting;
    int tempscore;
    /// <summary>
    /// CountTo resets this to 1.5 on every call, so the inspector value lasts only until the first
    /// count.
    /// </summary>
    public float duration = 1f;
    // add your audio clip
    public AudioClip moneyCount;
    public AudioClip goldCount;
    AudioSource countplay;

    public void GPGacceptedQuests()
    {
    }

    public void GPGupcomingQuests()
    {
    }
    public void gpgQuestUI()
    {
        smoketestComponentMainUI.showAllQ();
    }

    public void gpgShowSavesUI()
    {
        GameObject.Find("GPGinit").GetComponent<CloudSaver>().showUI();
    }

    public void GPGauth()
    {

        GameObject.Find("GPGinit").GetComponent<GPGinit>().StartAuth();

    }

    public void GPGgetDescriptions()
    {
    }


    public void GPGsaveToCloud()
    {
        GameObject.Find("GPGinit").GetComponent<CloudSaver>().AutoSave();
    }

    public void GPGloadFromCloud()
    {
        GameObject.Find("GPGinit").GetComponent<CloudSaver>().AutoSaveLoad();
    }

    public void GPGsignin()
    {
    }

    public void leaderboardShow()
    {
        GameObject.Find("GPGinit").GetComponent<GPGinit>().ShowLeaderBoard();
      
    }

    public void achivementsShow()
    {
        GameObject.Find("GPGinit").GetComponent<GPGinit>().ShowAchivements();
   
    }
    void Start()
    {
        smoketestComponentMainUI = GameObject.Find("_GamePrefs").GetComponent<SmokeTest.MainGui>();

        CoinAudio = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        // Level grows with the square root of experience: 2500 gives sqrt 50, times 0.1 is 5, plus
        // 1 is level 6; 0 experience gives level 1.
        GamePrefs.PlayerLevel = (int)(0.1F * Mathf.Sqrt(GamePrefs.experience)+1);
        Level.text = GamePrefs.PlayerLevel + "";
        Gold.text = GamePrefs.gold + "";
        Money.text = GamePrefs.money + "";




        Experience.text = GamePrefs.experience + "";
        int starsCount = GamePrefs.getStarsCount();
        stars.text = starsCount.ToString();

        // Stopping by name first keeps a single Counter loop across repeated enables; the string
        // form matches the string used to start it.
        StopCoroutine("Counter");
        StartCoroutine("Counter");



    }



    private IEnumerator Counter()
    {
        counting = false;

        for (;;)
        {
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.5f));

            while (counting)
            {
                yield return new WaitForSeconds(.1F);
            }
            //count exp
            int oldexperience = int.Parse(Experience.text);
            // The shown text is the last value displayed, so it must stay a plain integer for
            // int.Parse; OnEnable and CountTo write only numbers to it.
            if (GamePrefs.experience != oldexperience)
            {

                // StartCoroutine runs CountTo up to its first yield at once, so counting is
                // already true when the wait loop below checks it.
                StartCoroutine(CountTo(GamePrefs.experience, Experience, oldexperience));

            }

            while (counting)
            {
                yield return new WaitForSeconds(.1F);
            }

            int oldmoney = int.Parse(Money.text);
            if (GamePrefs.money != oldmoney)
            {
                // The clip is swapped on the shared AudioSource before counting so CountTo plays
                // the matching sound.
                GetComponent<AudioSource>().clip = moneyCount;
                StartCoroutine(CountTo(GamePrefs.money, Money, oldmoney));

            }


            while (counting)
            {
                yield return new WaitForSeconds(.1F);
            }



            while (counting)
            {
                yield return new WaitForSeconds(.1F);
            }

            int oldgold = int.Parse(Gold.text);
            if (GamePrefs.gold != oldgold)
            {
                // A gain adds the difference to two quests and a loss adds the amount spent to a
                // third: 40 to 65 adds 25 to both gain quests, and 65 to 40 adds 25 to the other
                // one.
                if (GamePrefs.gold > oldgold)
                {
                    int diff = GamePrefs.gold - oldgold;
                    GPGinit.incrementQuest("QUEST_ID_PLACEHOLDER_1", diff);

                    GPGinit.incrementQuest("QUEST_ID_PLACEHOLDER_2", diff);
                    Debug.LogWarning("PROVERI DOBIJA" + diff);
                }
                else
                {
                    int diff = oldgold - GamePrefs.gold;
                    GPGinit.incrementQuest("QUEST_ID_PLACEHOLDER_3", diff);

                    Debug.LogWarning("PROVERI Trosi" + diff);
                }
                GetComponent<AudioSource>().clip = goldCount;
                StartCoroutine(CountTo(GamePrefs.gold, Gold, oldgold));
                goldLight.SetActive(true);
            }
        }
    }
    private IEnumerator CountTo(int target, Text currenttext, int oldTarget)
    {
        countplay = GetComponent<AudioSource>();
        duration = 1.5f;
        Color c = currenttext.color;
        int difference = Mathf.Abs(oldTarget - target);
        // Small changes tick the sound once per unit, about 0.2 seconds each, and leave the text
        // alone until the end: 100 to 103 plays three ticks over about 0.6 seconds, then shows
        // 103.
        if (difference < 5)
        {
            countplay.loop = false;
            counting = true;
            while (difference > 0)
            {
                yield return new WaitForSeconds(.1F);
                difference--;
                countplay.Play();
                yield return new WaitForSeconds(.1F);
            }
        }
        else
        {
            countplay.loop = true;

            countplay.Play();

            counting = true;
            int start = oldTarget;
            currenttext.color = Color.black;
            // Larger changes lerp the shown value over 1.5 seconds of frame time: 0 to 1000 shows
            // 500 at 0.75 seconds. The loop ends on time rather than on value, so the last frame
            // can show a truncated number short of the target.
            for (float timer = 0; timer < duration; timer += Time.deltaTime)
            {
                float progress = timer / duration;

                oldTarget = (int)Mathf.Lerp(start, target, progress);
                currenttext.text = oldTarget + "";
                currenttext.color = Color.red;
                if (oldTarget != tempscore)
                {
                    tempscore = oldTarget;

                }

                if(target == oldTarget)
                {
                    countplay.loop = false;
                    countplay.Stop();
                }

                yield return null;
            }
        }
        // Restores the colour saved at the start, writes the exact target, then clears counting so
        // Counter can move on.
        currenttext.color = Color.black;
        currenttext.color = c;
        score = target;
        currenttext.text = score + "";
        counting = false;
        countplay.Stop();
    }

    /// <summary>
    /// Same lerp as CountTo's long branch, but the gold light flashes to intensity 1 on each frame
    /// the shown number changes and stays at 0.1 otherwise; the text holds black for 0.2 seconds at
    /// the end before the light is hidden.
    /// </summary>
    private IEnumerator CountToForGold(int target, Text currenttext, int oldTarget)
    {
        GetComponent<AudioSource>().Play();
        goldLight.SetActive(true);


        Color c = currenttext.color;

        counting = true;
        int start = oldTarget;
        currenttext.color = Color.black;
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            goldLight.GetComponentInChildren<Light>().intensity = .1F;
            float progress = timer / duration;

            oldTarget = (int)Mathf.Lerp(start, target, progress);
            currenttext.text = oldTarget + "";
            currenttext.color = Color.red;
            if (oldTarget != tempscore)
            {
                tempscore = oldTarget;
                goldLight.GetComponentInChildren<Light>().intensity = 1F;
            }
            yield return null;
        }

        goldLight.GetComponentInChildren<Light>().intensity = .1F;
        currenttext.color = Color.black;
        yield return new WaitForSeconds(0.2f);

        currenttext.color = c;
        score = target;
        currenttext.text = score + "";
        counting = false;
        goldLight.SetActive(false);
    }

}
