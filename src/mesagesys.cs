using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box: a message with one button, or a question with two. A button hides the box,
/// then runs its action once (onYes for the first button, onNo for the second).
/// </summary>
public class mesagesys : MonoBehaviour
{
    public static mesagesys _mesagesys;

    public GameObject panel;
    public Text titleText;
    public Text messageText;
    public Button yesButton;
    public Text yesText;
    public Button noButton;
    public Text noText;

    public Action onYes;
    public Action onNo;

    void Awake()
    {
        _mesagesys = this;
        yesButton.onClick.AddListener(() => Answer(true));
        noButton.onClick.AddListener(() => Answer(false));
    }

    /// <summary>
    /// A message with one button; action (may be null) runs when it is pressed.
    /// </summary>
    public void startmsg(string text, string title, string button, Action action)
    {
        Show(text, title, button, null);
        onYes = action;
    }

    /// <summary>
    /// A question: the caller sets onYes (and onNo) after this call; the second button cancels.
    /// </summary>
    public void askMsg(string text, string title, string button, Action action)
    {
        Show(text, title, button, "Cancel");
        onYes = action;
    }

    /// <summary>
    /// Shows this device's progress and the cloud's side by side: onYes takes the cloud save,
    /// onNo keeps this device's.
    /// </summary>
    public void resolveSaveConflict(string local, string localDate, string cloud, string cloudDate)
    {
        Show("This device (" + localDate + "):\n" + local + "\n\nCloud save (" + cloudDate + "):\n" + cloud,
            "Save conflict", "Use cloud save", "Keep this device");
    }

    void Show(string text, string title, string yes, string no)
    {
        onYes = null;
        onNo = null;
        titleText.text = title;
        messageText.text = text;
        yesText.text = yes;
        noButton.gameObject.SetActive(no != null);
        if (no != null)
        {
            noText.text = no;
        }
        panel.SetActive(true);
    }

    void Answer(bool yes)
    {
        Action action = yes ? onYes : onNo;
        onYes = null;
        onNo = null;
        panel.SetActive(false);
        if (action != null)
        {
            action();
        }
    }
}
