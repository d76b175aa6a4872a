/*
 * Groups counter listeners by their runtime class name, with one TextCounterHandler per name,
 * created when the first listener of that name registers. run<T> and stop<T> look up the group by
 * T's name and do nothing if no listener of that type has registered yet. Dispose disposes every
 * handler but leaves them in the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NLib;

public class TextCounterManager : MonoSingleton<TextCounterManager>, IDisposable
{
    private Dictionary<string, TextCounterHandler> m_handlers
        = new Dictionary<string, TextCounterHandler>();

    public void addListener(TextCounterListener listener)
    {
        // The key is the concrete type's short name, so a GoldTextCounterListener is driven only
        // by run<GoldTextCounterListener>, not by run on its base type.
        string key = listener.GetType().Name;
        TextCounterHandler handler;
        if (m_handlers.TryGetValue(key, out handler))
        {
            handler.addListener(listener);
        }
        else
        {
            handler = new TextCounterHandler(this);
            handler.addListener(listener);
            m_handlers.Add(key, handler);
        }
    }

    public void removeListener(TextCounterListener listener)
    {
        string key = listener.GetType().Name;
        TextCounterHandler handler;
        if (m_handlers.TryGetValue(key, out handler))
        {
            handler.removeListener(listener);
        }
    }

    public void run<T>(long start, long end) where T : TextCounterListener
    {
        string key = typeof(T).Name;
        TextCounterHandler handler;
        if (m_handlers.TryGetValue(key, out handler))
        {
            handler.run(start, end);
        }
    }

    public void stop<T>() where T : TextCounterListener
    {
        string key = typeof(T).Name;
        TextCounterHandler handler;
        if (m_handlers.TryGetValue(key, out handler))
        {
            handler.stop();
        }
    }

    public void Dispose()
    {
        foreach (var item in m_handlers)
        {
            var handler = item.Value;
            handler.Dispose();
        }
    }
}
