/*
 * Uses Unity's Social API with the Google Play Games platform to sign the local user in or out,
 * show the name and avatar on a UI button, and report or log achievements, leaderboard scores and
 * events. StartAuth works as a toggle: it authenticates when signed out and signs out when signed
 * in. While an Authenticate callback is pending, mWaitingForAuth blocks a second request. After
 * sign-in, KeepCheckingAvatar polls for the profile picture, because it can arrive after the name.
 * The static reporting helpers go through Social.Active, so they reach Play Games only after
 * PlayGamesPlatform.Activate has run.
 */
using GooglePlayGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class GPGinit : MonoBehaviour
{
    /// <summary>
    /// Label inside the sign-in button. StartAuth looks it up again on every call, and its parent
    /// RawImage shows the avatar or noPictureHolder.
    /// </summary>
    public Text GPGButton;
    public RawImage texx;
    public Texture2D PictureHolder;
    /// <summary>
    /// Fallback texture put on the button when the user is signed out or sign-in fails.
    /// </summary>
    public Texture2D noPictureHolder;
    public string NameHolder;
    
    private const float FontSizeMult = 0.05f;
    private static Action<IAchievement[]> achievementsLoaded;
    private static Action<IScore[]> scoresLoaded;
    
    private static Action<bool> authResult;
    private static Action<bool> reportResult;

    private string mStatusText = "Ready.";
    /// <summary>
    /// True from the start of an Authenticate request until its callback, so repeated button
    /// presses return early instead of stacking requests.
    /// </summary>
    private bool mWaitingForAuth = false;

    /// <summary>
    /// Activate makes Play Games the Social.Active platform. The callback redraws the button
    /// whether or not sign-in succeeded.
    /// </summary>
    private void StartDebug()
    {
        Debug.Log("gpg init");
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(success =>
        {
            gps_drawGraphic();
        });
    }

    void gps_drawGraphic()
    {
        // Exceptions from the label or its parent RawImage are swallowed, so a missing UI
        // reference does not stop the avatar polling started below.
        if (Social.localUser.authenticated)
        {
            try
            {
                GPGButton.text = Social.localUser.userName + " SIGN OUT";
            }
            catch (Exception)
            {
            }
            mStatusText = "Ready";
        }
        else
        {

            try
            {
                GPGButton.text = "SIGN IN";
                GPGButton.GetComponentInParent<RawImage>().texture = noPictureHolder;
            }
            catch (Exception)
            {
            }
        }
        StartCoroutine(KeepCheckingAvatar());
    }

    /// <summary>
    /// Checks for the avatar every 0.5 seconds for up to 10 seconds. The counter goes 10, 9.5 …
    /// 0.5, so at most 20 checks run before it gives up and the button keeps its current texture.
    /// </summary>
    private IEnumerator KeepCheckingAvatar()
    {
        float secondsOfTrying = 10f;
        float secondsPerAttempt = 0.5f;
        while (secondsOfTrying > 0)
        {
            if (Social.localUser.image != null) {
                PictureHolder = Social.localUser.image;
                GPGButton.GetComponentInParent<RawImage>().texture = PictureHolder;
                break;
            }
            secondsOfTrying -= secondsPerAttempt;
            yield return new WaitForSeconds(secondsPerAttempt);
        }
    }

    /// <summary>
    /// The label is found through the GameObject named "LoginGPG", so that object must exist in the
    /// scene; otherwise the call throws before anything else runs.
    /// </summary>
    public void StartAuth()
    {
        GPGButton = GameObject.Find("LoginGPG").GetComponentInChildren<Text>();
        if (mWaitingForAuth) {
            return;
        }
        // When already signed in, the polling coroutine starts here only if an avatar is already
        // present. The "Authenticate" text from the else branch is replaced a few lines on by
        // "Authenticating...".
        if (Social.localUser.authenticated) {
            if (Social.localUser.image != null) {
                PictureHolder = Social.localUser.image;
                StartCoroutine("KeepCheckingAvatar");
            }
            mStatusText = "Ready";
        } else {
            GPGButton.text = "Authenticate";
        }
        
        

        if (!Social.localUser.authenticated) {
            mWaitingForAuth = true;
            GPGButton.text = "Authenticating...";
            
            // The callback runs later, so the waiting flag is cleared there. On success the name
            // is stored and avatar polling starts; on failure the placeholder picture is restored.
            Social.localUser.Authenticate(success =>
            {
                mWaitingForAuth = false;
                if (success)
                {
                    GPGButton.text = "Welcome " + Social.localUser.userName;
                    NameHolder = Social.localUser.userName;
                    StartCoroutine(KeepCheckingAvatar());
                }
                else
                {
                    GPGButton.text = "Authentication failed.";
                    GPGButton.GetComponentInParent<RawImage>().texture = noPictureHolder;
                }
            });
        } else {
            // The cast requires Social.Active to be the Play Games platform, which holds once
            // PlayGamesPlatform.Activate has run.
            GPGButton.text = "Signing out.";
            ((PlayGamesPlatform)Social.Active).SignOut();
        }
        // The user name once signed in (the callback sets it when it returns later); empty otherwise.
        NameHolder = Social.localUser.userName;   
    }

    #region Achievements
    /// <summary>
    /// Only logs. It writes one line per achievement with its id, percent completed, completed flag
    /// and last reported date, or a notice when the list is empty.
    /// </summary>
    public void loadAchivements()
    {
        Social.LoadAchievements(achievements => {
            if (achievements.Length > 0) {
                Debug.Log("Got " + achievements.Length + " achievement instances");
                string myAchievements = "My achievements:\n";
                foreach (IAchievement achievement in achievements) {
                    myAchievements += "\t" + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";
                }

                Debug.Log(myAchievements);
            } else {
                Debug.Log("No achievements returned");
            }
        });
    }
    #endregion
    public void ShowLeaderBoard()
    {
        UnityEngine.Social.ShowLeaderboardUI();
    }
    public void ShowAchivements()
    {
        Social.ShowAchievementsUI();
    }
    #region scores
    /// <summary>
    /// Loads scores for a fixed leaderboard id and logs each entry's user id, formatted value and
    /// date. Nothing is returned or shown in the UI.
    /// </summary>
    public void scoreRank()
    {
        string LeaderBoardID = "LEADERBOARD_ID_KILLS";
        PlayGamesPlatform.Instance.LoadScores(
                        LeaderBoardID,
                        scores =>
                        {
                            if (scores.Length > 0) {
                                Debug.Log("Got " + scores.Length + " scores");
                                string myScores = "Leaderboard:\n";
                                foreach (IScore score in scores)
                    {
                                    myScores += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
                                }

                                Debug.Log(myScores);
                            } else {
                                Debug.Log("No scores loaded");
                                Debug.Log("ScoreSize : " + scores.Length);
                            }
                        });
    }

    /// <summary>
    /// Adds the score to the running total kept under the "report" PlayerPrefs key and reports that
    /// total, so the leaderboard receives a cumulative value. Example: stored 100 plus score 50
    /// reports 150 and stores 150. The total is saved right away, before the callback says whether
    /// the report succeeded.
    /// </summary>
    public static void ReportScore(long score, string leaderboardID)
    {
        int oldReported = PlayerPrefs.GetInt("report",0);
        score = oldReported + score;
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        Social.ReportScore(score, leaderboardID, success => {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");    
        });
        PlayerPrefs.SetInt("report", (int)score);
    }
    #endregion

    public static void ReportAchivement(float progres,string achivementID)
    {
        // The progress value goes to Social.ReportProgress unchanged, and the result is only
        // logged.
        Social.ReportProgress(achivementID, progres, success => {
            Debug.LogWarning(success ? "Reported ach successfully" : "Failed to report ach");
        });
    }

    /// <summary>
    /// Converts progress to a percentage, scaled to maxPercent when maxPercent is positive and to
    /// 100 otherwise. Example: 5 of 20 gives 25. A zero current value reports nothing. A failed
    /// report stores the percent under the achievement id.
    /// </summary>
    public static void ReportAndCalcAchivementPercent(float current, float max, float maxPercent, string achivementID)
    {
        // Both branches below report only while signed in. When signed out, nothing is reported or
        // stored.
        if (current == 0) {
            return;
        }
        if (maxPercent > 0) {
            // Example: with maxPercent 50, current 5 and max 20 give 12.5.
            var achPercent = (current / max) * maxPercent;
            if (Social.localUser.authenticated) {
                Social.ReportProgress(achivementID, achPercent, success =>
                {
                    if (!success)
                    {
                        PlayerPrefs.SetFloat(achivementID, achPercent);
                    }
                });
            }
        } else {
            var achPercent = (current / max) * 100;
            if (Social.localUser.authenticated) {
                Social.ReportProgress(achivementID, achPercent, success =>
                {
                    if (!success)
                    {
                        PlayerPrefs.SetFloat(achivementID, achPercent);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Increments a Play Games event by step only for a signed-in user and a positive step, so the
    /// uint cast never receives a negative value.
    /// </summary>
    public static void incrementQuest(string gpsid, int step)
    {
        if (Social.localUser.authenticated) {
            if (step > 0) {
                PlayGamesPlatform.Instance.Events.IncrementEvent(gpsid, (uint)step);
            }
        }
    }
}
