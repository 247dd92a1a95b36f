// Stand-in for the Unity engine: UI InputField (text, onEndEdit)
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        string m_Text = "";
        SubmitEvent m_OnEndEdit = new SubmitEvent();
        public SubmitEvent onEndEdit => m_OnEndEdit;
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
