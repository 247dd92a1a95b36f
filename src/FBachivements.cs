/*
 * Stores an achievement link, then, on a publish click, asks for publish permission and posts that
 * link to the player's achievements through the Graph API, showing the raw reply in a message box.
 * ShowAchivement must run before a publish, because GiveAchievement posts whatever link is held at
 * that moment. A separate path shares a fixed link and reports a cancel, an error or a success.
 * Another sends a delete for one fixed achievement without reading the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class FBachivements : MonoBehaviour {

    public GameObject go;
    string achievementUrl;
    public RawImage profImage;
    public Text Tittle;
    public static FBachivements _achivesys;

    void Start()
    {

        // Only the first instance to start becomes the static instance; later instances leave it
        // unchanged.
        if (!_achivesys)
        {
            _achivesys = this;
        }
        go.SetActive(false);

    }

	public void ShowAchivement (string url) 
	{
	// A null or empty link is ignored, which leaves both the previous link and go's state as they
	// were.
	if(!string.IsNullOrEmpty(url)){
		achievementUrl=url;	
		go.SetActive(true);
	}
	}

    void achdata(IGraphResult result)
    {
        Debug.LogWarning(result.RawResult);
      
    }

    public void deleteach()
    {

		Dictionary<string,string> formData = new Dictionary<string,string>();
        formData.Add ("achievement", "https://saves.example/games_1/com.zombie.fallencity/og/01_ach_firstenc.html");
		// The null callback means the outcome of this delete is never observed.
		FB.API ("/me/achievements",HttpMethod.DELETE,null, formData);
    }
	
	// UI Onclick
	public void ClickedPublish () {
		CallFBLoginForPublish();
	}
    
    //FB Login
    void CallFBLoginForPublish()
    { 
        var perms = new List<string>() { "publish_actions" };
        FB.LogInWithPublishPermissions(perms, delegate(ILoginResult result)
        {
            // The post happens only if there is no error and the login was not cancelled; in every
            // other case the raw login result is shown instead.
            if (string.IsNullOrEmpty(result.Error) & !result.Cancelled)
                 GiveAchievement(achievementUrl);
             else {mesagesys._mesagesys.startmsg(result.RawResult.ToString(),"Something went wrong.","Close",null);}
         
        });
    }

	  void GiveAchievement(string achievementUrl)
    {
  
		Dictionary<string,string> formData = new Dictionary<string,string>();
        formData.Add ("achievement", achievementUrl);
        // The reply goes to AchievementCallback, which both shows and logs the raw result.
        FB.API ("/me/achievements",HttpMethod.POST, AchievementCallback, formData);
       
     
    }

    void AchievementCallback(IGraphResult result)
     {
     mesagesys._mesagesys.startmsg(result.RawResult.ToString(),"Debug.","Close",null);
        
      Debug.Log (result.RawResult);

    }
	

	public void ShareToFacebook () {
        FB.ShareLink(
            new System.Uri("https://saves.example/games_1/com.zombie.fallencity/og/01_ach_firstenc.html"),
            "My High Score",
            "Think you can beat score?",
            null,
            ShareCallback);
    }
    
    void ShareCallback(IShareResult result) {
        // A cancel counts as a failure, the same as an error.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) {

			mesagesys._mesagesys.startmsg(result.RawResult.ToString(),"ShareLink Error.","Close",null);
            Debug.Log("ShareLink Error: " + result.Error);
        } else if (!string.IsNullOrEmpty(result.PostId)) {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        } else {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
        }
    }

}
