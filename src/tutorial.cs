/*
 * Shows a shop tutorial until the player owns weapon index 2 in GamePrefs.OwnedWeapons. If it is
 * already owned at Start, the elements and start panel are hidden and the component removes
 * itself. Otherwise the checkforbuy coroutine keeps the tutorial elements visible every half
 * second and swaps to the start panel once the weapon is bought. Public methods press named
 * buttons on the player's behalf.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tutorial : MonoBehaviour {

    public GameObject startpanel;
    public GameObject[] tutorialElements;


    public void skiptutorial()
    {
        // The coroutine was started by name, so the name-based StopCoroutine halts the polling
        // before the elements are hidden.
        StopCoroutine("checkforbuy");

        foreach (GameObject elementsGO in tutorialElements)
        {
            elementsGO.SetActive(false);
        }
        startpanel.SetActive(false);
        this.enabled = false;
        Destroy(this.GetComponent("tutorial"));
    }
    // Use this for initialization
    void Start()
    {
        // Without a start panel assigned, Start does nothing and no polling begins.
        if (startpanel != null)
        {
            if (GamePrefs.OwnedWeapons[2] == false)
            {
                foreach (GameObject elementsGO in tutorialElements)
                {
                    elementsGO.SetActive(true); ;
                }
                startpanel.SetActive(false);
                StartCoroutine("checkforbuy");
            }
            else{
                foreach (GameObject elementsGO in tutorialElements)
                {
                    elementsGO.SetActive(false); ;
                }
                startpanel.SetActive(false);
                Destroy(this.GetComponent("tutorial"));
            }
        }
    
        
    }
 
    IEnumerator checkforbuy()
    {
        Debug.Log("tutorial check");
        // The elements are re-enabled on every pass, so anything else that hides them is undone
        // within half a second.
        while (GamePrefs.OwnedWeapons[2] == false)
        {
            if (startpanel)
            {
                startpanel.SetActive(false);              
            }
            foreach (GameObject elementsGO in tutorialElements)
            {
                elementsGO.SetActive(true); ;
            }
            yield return new WaitForSeconds(0.5f);
        }

        foreach (GameObject elementsGO in tutorialElements)
        {
            elementsGO.SetActive(false); ;
        }
        startpanel.SetActive(true);
    }

    public void ThrowGrenade()
    {
       GameObject.Find("5Grenades").GetComponent<Button>().onClick.Invoke();
       // The health tutorial on the HUD Control object starts three seconds after the grenade
       // button is pressed.
       Invoke("prepareHealthTutorial", 3);
    }

    void prepareHealthTutorial()
    {
        GameObject.Find("HUD Control").GetComponent<HUDControl>().HealthTutorial();
    }






    public void useHealth()
    {
        // Each of these looks the button up by object name and fires its onClick listeners,
        // exactly as a tap would.
        GameObject.Find("1Health").GetComponent<Button>().onClick.Invoke();
    }


    public void useBuy()
    {
        GameObject.Find("BuyForGold").GetComponent<Button>().onClick.Invoke();
    }

    public void useEquip()
    {
        GameObject.Find("BuyPanelButton").GetComponent<Button>().onClick.Invoke(); 
    }
}
