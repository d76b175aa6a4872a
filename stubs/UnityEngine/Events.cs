// Stand-in for Unity's engine (UnityEngine.Events): UnityAction and UnityEvent, a list of listeners to invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_listeners.Add(call); }
        public void Invoke() { foreach (var l in m_listeners.ToArray()) l(); }
    }
}
