// Stand-in for the maker's NLib: UIPanel, a part of a UI scene or window that its owner initializes and refreshes.
using UnityEngine;

namespace NLib
{
    public class UIPanel : MonoBehaviour
    {
        public virtual void initialize()
        {
        }

        public virtual void refresh()
        {
        }
    }
}
