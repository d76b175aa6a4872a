// Stand-in for the maker's NLib: MathHelper, distance checks.
using UnityEngine;

namespace NLib
{
    public static class MathHelper
    {
        /// <summary>Whether a lies within distance of b.</summary>
        public static bool isIn(Vector3 a, Vector3 b, float distance)
        {
            return Vector3.Distance(a, b) <= distance;
        }
    }
}
