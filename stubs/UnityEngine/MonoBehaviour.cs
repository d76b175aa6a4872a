// Stand-in for Unity's engine (UnityEngine): MonoBehaviour, the game's scripts, with coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_onEnabled, m_started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.startCoroutine(this, routine); }

        /// <summary>Starts this behaviour's iterator method of that name; only such a coroutine stops by name in Unity.</summary>
        public void StartCoroutine(string methodName) { EngineLoop.call(this, methodName); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stop(); }

        /// <summary>Stops the coroutines of this behaviour whose iterator method has this name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var c in EngineLoop.s_coroutines.ToArray())
                if (c.m_owner == this && c.m_name == methodName) c.stop();
        }
    }
}
