/*
 * Builds a horizontal strip of quest buttons. Start waits, fetches quests through the MainGui on
 * the _GamePrefs object and shows a new-achievement badge, and each buttonPrefab call downloads a
 * banner and clones the template into Qholder. Downloads run one at a time behind the working
 * flag, and panelCount sets the strip's width and whether it scrolls; resetQuest clears the built
 * buttons and fetches again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SmokeTest;

public class quests : MonoBehaviour {
    private MainGui smoketestComponentMainUI;
    public Transform Qholder;
    private int panelCount = 0;
    public GameObject refresh;
    public RectTransform questtransform;
    private bool started = false;
    public GameObject achivementNewButton;
    public GameObject pPrefab;
    public Text pName;
    public Text pDesc;
    public Image pImg;
    public Image pimageOver;

    string accid;
    private bool working = false;

    public ScrollRect qpanel;

    public void resetQuest()
    {

        // Resetting the count makes the next built button size the strip from scratch.
        panelCount = 0; 
        refresh.SetActive(true);
        // Only active children are destroyed; inactive ones stay in Qholder.
        foreach (Transform child in Qholder )
        {
            if (child.gameObject.activeSelf)
                Destroy(child.gameObject);
        }



        Debug.LogError("ResetQuest");
        smoketestComponentMainUI._fetchAllQuest();
    }

     void tOnEnable()
    {    
         // The count is forced to four, so the 680-wide, scrolling, left-anchored layout is the
         // one applied here.
         panelCount = 4;

            if (panelCount < 3)
            {
                qpanel.enabled = false;
                questtransform.sizeDelta = new Vector2(panelCount * 170, 272f);
                questtransform.SetAnchor(AnchorPresets.MiddleRight);
                questtransform.SetPivot(PivotPresets.MiddleRight);
            }
            else
            {
                qpanel.enabled = true;
                questtransform.sizeDelta = new Vector2(680, 272f);
                questtransform.SetAnchor(AnchorPresets.MiddleLeft);
                questtransform.SetPivot(PivotPresets.MiddleLeft);
            }
       
     } 
    

	
	void qOnEnable () {
		// Fetches only once Start has run and no buttons have been counted yet.
		if(smoketestComponentMainUI && panelCount == 0 && started )
		{
      	   Debug.LogError("_fetchAllQuest");
            smoketestComponentMainUI._fetchAllQuest();
		}
    
	}

    IEnumerator Start()
    {
        // Waits one second, and one more when the cloud saver reports no signed-in user.
        yield return new WaitForSeconds(1f);

         if (!CloudSaver.cloudsaverinstance.userSignedIn)
                yield return new WaitForSeconds(1f);


        panelCount = 0;
        pPrefab.SetActive(false);
        smoketestComponentMainUI = GameObject.Find("_GamePrefs").GetComponent<MainGui>();
        smoketestComponentMainUI._fetchAllQuest();
        started = true;

        refresh.SetActive(true);
        // Example: 1 new achievement gives "+1 New achievement", while 3 gives the "New
        // achievement's" text below.
        int newach = LoadGPGachivements.CheckForNewAchivements();
        if (newach > 0)
        {
            achivementNewButton.SetActive(true);
            achivementNewButton.GetComponentInChildren<Text>().text = "+" + newach + " New achievement";
            if (newach > 1)
            {
                achivementNewButton.GetComponentInChildren<Text>().text = "+" + newach + " New achievement's"; 
            }
        }
        else
        {
            achivementNewButton.SetActive(false);
            
        }
 
    }

    public void buttonPrefab(string name, string id, string bannerURL, string desc,int questMark)
    {
        refresh.SetActive(false);
        // The download and button creation run as a coroutine, so this returns at once.
        StartCoroutine(LoadImageFromUrl(bannerURL,id, name, desc, questMark));
    }
     IEnumerator LoadImageFromUrl(string url, string id,string name, string desc,int questMark)
    {
        // Polls each second while another download holds the working flag, which is cleared once
        // its button is built.
        while(working)
            yield return new WaitForSeconds(1f);


        yield return new WaitForSeconds(1f);
        working = true;

        Debug.LogWarning("quest try this mf: " + url);
            WWW www = new WWW(url);
           
            yield return www;
            Debug.LogWarning(www.size + "qsize");
            Texture2D banner = www.texture;
            pImg.sprite = Sprite.Create(banner, new Rect(0, 0, banner.width, banner.height), new Vector2(0, 0));
            www.Dispose();


            // The shared template's text and image are set first and then cloned, so the clone
            // carries this quest's content.
            pName.text = name;
            pDesc.text = desc;
        if (questMark == 1)
        {
            pimageOver.enabled = true;
           
        }else
        {
            pimageOver.enabled = false;
        }
        pPrefab.GetComponent<Button>().onClick.AddListener(() => { ShowQuestUI(id); });
        GameObject go2 = Instantiate(pPrefab);
        go2.transform.SetParent(Qholder, false);
        // questMark 1 pulses red to black and 2 white to black over a two-second colorLerp; other
        // values leave colorLerp as the template has it.
        if (questMark == 1)
        {
            go2.GetComponent<colorLerp>().duration = 2;
            go2.GetComponent<colorLerp>().colors[0] = Color.red;
            go2.GetComponent<colorLerp>().colors[1] = Color.black;
            go2.GetComponent<colorLerp>().enabled = true;
        }
        if (questMark == 2)
        {
            go2.GetComponent<colorLerp>().duration = 2;
            go2.GetComponent<colorLerp>().colors[0] = Color.white;
            go2.GetComponent<colorLerp>().colors[1] = Color.black;
            go2.GetComponent<colorLerp>().enabled = true;
        }
        go2.SetActive(true);
        go2.GetComponent<Button>().onClick.AddListener(() => { ShowQuestUI(id); });

        working = false;
        panelCount ++;


        // Up to three buttons: scrolling off, 170 per button, anchored right, so 2 buttons give
        // 340. From four on, scrolling is on and the width keeps growing, 4 giving 680.
        if (panelCount < 4)
        {
            qpanel.enabled = false;
            questtransform.sizeDelta = new Vector2(panelCount * 170, 272f);
            questtransform.SetAnchor(AnchorPresets.MiddleRight);
            questtransform.SetPivot(PivotPresets.MiddleRight);
        }
        else
        {
            qpanel.enabled = true;
            questtransform.sizeDelta = new Vector2(panelCount * 170, 272f );
            questtransform.SetAnchor(AnchorPresets.MiddleLeft);
            questtransform.SetPivot(PivotPresets.MiddleLeft);
        }
           

    }



    public void IncrementQuestUI(string questID)
    {
        Debug.Log("Increment quest id: " + questID);

        // Advances the quest by 100, then rebuilds the whole list.
        GPGinit.incrementQuest(questID, 100);
        resetQuest();
    }
    public void IncrementQuestHackUI()
    {
        // Advances a fixed quest by 25 and rebuilds the list.
        GPGinit.incrementQuest("QUEST_ID_PLACEHOLDER_1", 25);
        Debug.Log("Increment quest id: QUEST_ID_PLACEHOLDER_1");
        resetQuest();
    }
    public void ShowQuestUI(string questID)
    {
        Debug.Log("showing quest id: " + questID);
        // Uses the MainGui found in Start, so Start must have finished first.
        smoketestComponentMainUI._ShowSingleQuestUI(questID);
    }

    public void questAdd()
    {
        // Advances a fixed quest by 100 without rebuilding the list.
        GPGinit.incrementQuest("QUEST_ID_PLACEHOLDER_2", 100);

    }

}
