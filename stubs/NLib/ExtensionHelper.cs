// Stand-in for the maker's NLib: ExtensionHelper, a transform's 2D position (z kept), and foreach over an enumerator as handed out.
using System.Collections;
using UnityEngine;

namespace NLib
{
    public static class ExtensionHelper
    {
        public static Vector2 getPositionVec2(this Transform transform)
        {
            return transform.position;
        }

        public static void setPositionVec2(this Transform transform, Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }

        /// <summary>Lets foreach walk an enumerator itself (e.g. the Dictionary or List enumerator a getEnumerator() returns).</summary>
        public static T GetEnumerator<T>(this T enumerator) where T : IEnumerator
        {
            return enumerator;
        }
    }
}
