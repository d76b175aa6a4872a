// Stand-in for Unity's engine (UnityEngine): coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_seconds;
        double m_until = -1;

        public WaitForSecondsRealtime(float time) { m_seconds = time; }

        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0) m_until = Time.s_unscaledTime + m_seconds;
                if (Time.s_unscaledTime + 1e-4 < m_until) return true;
                m_until = -1;
                return false;
            }
        }
    }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what the top one waits on.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly string m_name;
        internal bool m_done;
        int m_frame = -1;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        Func<bool> m_wait;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            var typeName = routine.GetType().Name;
            int end = typeName.IndexOf('>');
            m_name = typeName.StartsWith("<") && end > 0 ? typeName.Substring(1, end - 1) : typeName;
            m_stack.Push(routine);
        }

        internal void stop() { m_done = true; }

        /// <summary>Resumes the coroutine (at most once a frame) if what it waits on is over, and runs it to its next yield.</summary>
        internal void tick()
        {
            if (!m_owner || !m_owner.gameObject.activeInHierarchy) { m_done = true; return; }
            if (m_frame == Time.frameCount || m_wait != null && !m_wait()) return;
            m_wait = null;
            m_frame = Time.frameCount;
            while (!m_done)
            {
                var top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_done = true;
                    return;
                }
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0) m_done = true;
                    continue;
                }
                var y = top.Current;
                if (y is WaitForSeconds w)
                {
                    double until = Time.s_time + w.m_seconds;
                    m_wait = () => Time.s_time + 1e-4 >= until;
                }
                else if (y is Coroutine c) m_wait = () => c.m_done;
                else if (y is CustomYieldInstruction cy && cy.keepWaiting) m_wait = () => !cy.keepWaiting;
                else if (y is IEnumerator e) { m_stack.Push(e); continue; }
                return;
            }
        }
    }
}
