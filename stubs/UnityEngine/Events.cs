// Stand-in for Unity's engine (UnityEngine.Events): UnityEvent with the persistent calls a view gives it ("Type.method").
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] internal List<PersistentCall> m_persistentCalls = new List<PersistentCall>();

        public void Invoke()
        {
            foreach (var call in m_persistentCalls.ToArray())
                call.target.GetType().GetMethod(call.methodName, Type.EmptyTypes).Invoke(call.target, null);
        }
    }

    /// <summary>A parameterless method on a component of the prefab, as the inspector sets it.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Component target;
        public string methodName;
    }
}
