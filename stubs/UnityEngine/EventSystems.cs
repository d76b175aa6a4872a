// Stand-in for Unity's event system (UnityEngine.EventSystems): answers that the pointer is not over the UI.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_current;

        /// <summary>The one event system; made on first use, as a scene would hold it.</summary>
        public static EventSystem current
        {
            get
            {
                if (!s_current) s_current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_current;
            }
        }

        /// <summary>Nothing is drawn, so no UI element lies under the pointer.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
