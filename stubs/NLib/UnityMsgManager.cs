// Stand-in for the maker's NLib: UnityMsgManager, the message queue handled each frame, a set number at a time.
using System.Collections.Generic;
using UnityEngine;

namespace NLib
{
    public class UnityMsgManager<T> : MonoSingleton<T> where T : MonoBehaviour
    {
        private readonly List<Msg> m_msgs = new List<Msg>();
        private int m_oneTimeProcessCount = 1;

        public void initialize(int oneTimeProcessCount)
        {
            m_oneTimeProcessCount = Mathf.Max(1, oneTimeProcessCount);
            m_msgs.Clear();
        }

        /// <summary>Kept in priority order; equal priorities keep their arrival order.</summary>
        public void addMsg(Msg msg)
        {
            int index = m_msgs.FindIndex(x => x.priority < msg.priority);
            m_msgs.Insert(index < 0 ? m_msgs.Count : index, msg);
        }

        private void Update()
        {
            foreach (var msg in m_msgs)
                msg.delay -= Time.deltaTime;

            // Up to oneTimeProcessCount due messages leave the queue this frame; the rest wait.
            int handled = 0;
            for (int i = 0; i < m_msgs.Count && handled < m_oneTimeProcessCount;)
            {
                if (m_msgs[i].delay <= 0f)
                {
                    m_msgs.RemoveAt(i);
                    ++handled;
                }
                else
                {
                    ++i;
                }
            }
        }
    }
}
