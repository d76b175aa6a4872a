// Stand-in for Unity's event system (UnityEngine.EventSystems): answers whether the pointer is over the UI, from a flag the host sets.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_current;
        static bool s_pointerOverUI;

        /// <summary>The one event system; made on first use, as a scene would hold it.</summary>
        public static EventSystem current
        {
            get
            {
                if (!s_current) s_current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_current;
            }
        }

        /// <summary>Set by the host: whether the pointer is on a UI element.</summary>
        public static void SetPointerOverGameObject(bool over) { s_pointerOverUI = over; }

        public bool IsPointerOverGameObject(int pointerId) { return s_pointerOverUI; }
    }
}
