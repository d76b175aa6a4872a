/*
 * Animates a number from a start value to an end value for one group of listeners, running the
 * loop as a coroutine hosted on the TextCounterManager. run stops any active count before starting
 * another. Each frame, coCount moves the current value toward the end and pushes it to every
 * non-null listener. Dispose stops the count and empties the listener list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TextCounterHandler : IDisposable
{
    private Coroutine m_coroutine;
    private TextCounterManager m_textCounterMgr;    
    private List<TextCounterListener> m_listeners = new List<TextCounterListener>();
    private float m_countTime = 0.5f;
    private float m_sumDelta;

    public TextCounterHandler(TextCounterManager textCounterMgr)
    {
        m_textCounterMgr = textCounterMgr;
    }

    public void addListener(TextCounterListener listener)
    {
        if (m_listeners.Contains(listener) == false)
        {
            m_listeners.Add(listener);
        }
    }

    public void removeListener(TextCounterListener listener)
    {
        if (m_listeners.Contains(listener))
        {
            m_listeners.Remove(listener);
        }
    }

    public void run(long start, long end)
    {
        if (m_coroutine != null)
        {
            stop();
        }

        m_coroutine = m_textCounterMgr.StartCoroutine(coCount(start, end));
    }

    public void stop()
    {
        if (m_coroutine != null)
        {
            m_textCounterMgr.StopCoroutine(m_coroutine);
        }
    }

    private IEnumerator coCount(long start, long end)
    {
        m_sumDelta = 0;
        var curCount = (float)start;
        while(curCount != end)
        {
            m_sumDelta += Time.unscaledDeltaTime;
            // t is the elapsed unscaled time over m_countTime (0.5), so after half a second t
            // reaches 1, Lerp returns end exactly and the loop exits. Lerping from the
            // already-moved value, not from start, makes early frames jump farther than a straight
            // line would; for example, with start 0 and end 100 at 0.1 s per frame, the first
            // frame gives 20 and the second 20 + 80 × 0.4 = 52.
            curCount = Mathf.Lerp(curCount, end, (m_sumDelta / m_countTime));

            for(int i = 0; i<m_listeners.Count; i++)
            {
                // A destroyed listener still in the list is skipped here.
                if (m_listeners[i] != null)
                {
                    m_listeners[i].setCount(curCount);
                }
            }
            yield return null;
        }
                
        m_coroutine = null;
    }

    public void Dispose()
    {
        stop();
        m_coroutine = null;
        m_sumDelta = 0;
        m_listeners.Clear();
    }
}
