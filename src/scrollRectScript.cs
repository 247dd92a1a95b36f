using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the mission list so the chosen mission's button is in view.
/// </summary>
public class scrollRectScript : MonoBehaviour
{
    public ScrollRect scrollRect;

    /// <summary>
    /// The scroll position is the chosen button's place among the shown buttons: the first is at
    /// the start, the last at the end.
    /// </summary>
    public void SelectButton()
    {
        List<levelButton> buttons = new List<levelButton>();
        foreach (Transform child in scrollRect.content)
        {
            if (child.gameObject.activeSelf && child.GetComponent<levelButton>())
            {
                buttons.Add(child.GetComponent<levelButton>());
            }
        }
        int index = buttons.FindIndex(b => b.FakeMissionInt == GamePrefs.currentMission);
        if (index < 0)
        {
            return;
        }
        float place = buttons.Count > 1 ? (float)index / (buttons.Count - 1) : 0f;
        if (scrollRect.horizontal)
        {
            scrollRect.horizontalNormalizedPosition = place;
        }
        else
        {
            scrollRect.verticalNormalizedPosition = 1f - place;
        }
    }
}
