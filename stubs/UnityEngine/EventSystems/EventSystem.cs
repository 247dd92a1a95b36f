// Stand-in for the Unity engine: EventSystem (which UI object is selected)
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        public bool IsPointerOverGameObject() => false;
        internal override void OnLive(bool on)
        {
            base.OnLive(on);
            if (on) current = this; else if (current == this) current = null;
        }
    }
}
