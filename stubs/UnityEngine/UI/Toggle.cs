// Stand-in for the Unity engine: UI Toggle (isOn, onValueChanged fired on change)
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool m_IsOn;
        ToggleEvent m_OnValueChanged = new ToggleEvent();
        public ToggleEvent onValueChanged => m_OnValueChanged;
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; m_OnValueChanged.Invoke(value); }
        }
    }
}
