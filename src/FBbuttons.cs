/*
 * Keeps the Facebook panel's buttons in step with the login state and forwards button clicks to
 * the getScores and Test components on the scene object named "FACEBOOK". setupButtons redraws the
 * panel from FB.IsLoggedIn and records what it drew. Update compares the live state with that
 * record every frame, so a login that completes later still redraws the panel. Every forward looks
 * the object up by name, so it must exist with those components or the call throws.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Facebook.Unity.Example;

public class FBbuttons : MonoBehaviour {

	public Button[] facebookdisable;

    public GameObject optionsFBLogin;
    public GameObject optionsGPLogin;
    public GameObject FBLogin;
    public GameObject FBnotLogin;
    public GameObject FBactiveFriends;
    public GameObject FBinboxNotif;
    public Text logintext;
    

    void OnEnable()
    {
        setupButtons();
    }

    // The state the panel shows; a login or logout (its answer may come later) redraws it at once.
    bool shownLoggedIn;

    void Update()
    {
        if (FB.IsLoggedIn != shownLoggedIn) setupButtons();
    }

    /// <summary>
    /// true uploads without a success message; false reads and asks for confirmation before
    /// loading.
    /// </summary>
    public void saveFBgame(bool yes)
    {
        if (yes)
            GameObject.Find("FACEBOOK").GetComponent<getScores>().savescoresbtn(true);
        else
            GameObject.Find("FACEBOOK").GetComponent<getScores>().savescoresbtn(false);
    }

    public void messagedialogsave()
    {
        GameObject.Find("FACEBOOK").GetComponent<getScores>().buttonSaveconfirm();
    }
    public void messageReadConfirm()
    {
        GameObject.Find("FACEBOOK").GetComponent<getScores>().buttonReadconfirm();
    }

    public GameObject logreward;
    public GameObject saveloadbutton;

	void setupButtons()
    {
		   
        // Recorded first, so the check in Update stops redrawing once the panel matches the live
        // state.
        shownLoggedIn = FB.IsLoggedIn;
        if (!FB.IsLoggedIn)
        {
            

            logintext.text= "Login with Facebook";

            FBLogin.SetActive(false);
            FBnotLogin.SetActive(true);
            FBinboxNotif.SetActive(false);
            saveloadbutton.SetActive(false);
         
        }
        else
        {
            FBLogin.SetActive(true);
            FBnotLogin.SetActive(false);
            logintext.text = "Logout from Facebook";
            saveloadbutton.SetActive(true);
            checkStatus();
         
        }

        // Once this key exists the reward object is hidden, and nothing here shows it again.
        if (PlayerPrefs.HasKey("loginfb"))
        {
            logreward.SetActive(false);
        }

        
        
        
    }

    void checkStatus()
    {
	}
    
    // FB

	public void LoginLogutBtn()
    {
        
        // The choice between logging in and logging out is made from the live state, not from
        // shownLoggedIn.
        if (!FB.IsLoggedIn)
        {
            GameObject.Find("FACEBOOK").GetComponent<Test>().Login();

        }
        else
        {
            GameObject.Find("FACEBOOK").GetComponent<Test>().Logout();
        }
        
        
    }

    public void ShowInbox()
    {
        GameObject.Find("FACEBOOK").GetComponent<Test>().inboxPanel.SetActive(true);
    }

    /// <summary>
    /// When logged out, this only starts a login; the friend list is refreshed on a later click.
    /// </summary>
    public void ShowFriends()
    {
        if (!FB.IsLoggedIn)
        {
            GameObject.Find("FACEBOOK").GetComponent<Test>().Login();
        }
        else {

            GameObject.Find("FACEBOOK").GetComponent<Test>().refreshfriends();
        }
    }
}
