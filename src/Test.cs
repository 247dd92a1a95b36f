using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Facebook sign-in on the "FACEBOOK" object. A login stores the user's id under "iohas" (the key
/// getScores saves the game under) and marks "loginfb" (the player has logged in once, so
/// FBbuttons hides the login reward); a logout removes "iohas".
/// </summary>
public class Test : MonoBehaviour
{
    public GameObject inboxPanel;
    public Text friendsText;

    void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init();
        }
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, OnLogin);
    }

    void OnLogin(ILoginResult result)
    {
        if (!FB.IsLoggedIn || result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Facebook login failed: " + result.RawResult);
            return;
        }
        PlayerPrefs.SetString("iohas", AccessToken.CurrentAccessToken.UserId);
        PlayerPrefs.SetInt("loginfb", 1);
        PlayerPrefs.Save();
        // Offers the saved game of this user when another device saved it last.
        GetComponent<getScores>().usecloudcheck();
    }

    public void Logout()
    {
        FB.LogOut();
        PlayerPrefs.DeleteKey("iohas");
        PlayerPrefs.Save();
    }

    public void refreshfriends()
    {
        FB.API("/me/friends", HttpMethod.GET, OnFriends);
    }

    void OnFriends(IGraphResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            friendsText.text = result.Error;
            return;
        }
        string names = string.Empty;
        object data;
        if (result.ResultDictionary.TryGetValue("data", out data))
        {
            foreach (object friend in (IEnumerable)data)
            {
                names += ((IDictionary<string, object>)friend)["name"] + "\n";
            }
        }
        friendsText.text = names.Length > 0 ? names.TrimEnd('\n') : "No friends play yet";
    }
}
