// Stand-in for the maker's NLib: CoroutineHelper, alpha fades as coroutines that report each value (and whether it is the last).
using System;
using System.Collections;
using UnityEngine;

namespace NLib
{
    public static class CoroutineHelper
    {
        /// <summary>Alpha from 0 to 1: the thing comes out into view.</summary>
        public static IEnumerator coFadeOutAlpha(float duration, Action<float, bool> callback)
        {
            return coAlpha(0f, 1f, duration, callback);
        }

        /// <summary>Alpha from 1 to 0: the thing goes back out of view.</summary>
        public static IEnumerator coFadeInAlpha(float duration, Action<float, bool> callback)
        {
            return coAlpha(1f, 0f, duration, callback);
        }

        private static IEnumerator coAlpha(float from, float to, float duration, Action<float, bool> callback)
        {
            for (float time = 0f; time < duration; time += Time.deltaTime)
            {
                callback(Mathf.Lerp(from, to, time / duration), false);
                yield return null;
            }
            callback(to, true);
        }
    }
}
