/*
 * Turns pointer events into flags that other code polls: isPointerDown and isPointerUp each last
 * one frame, while isPointerDowned stays true from press to release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NLib;

public class UITouchPanel : UIPanel
{
    private bool                m_isPointerDown;
    private bool                m_isPointerUp;
    private bool                m_isPointerDowned;

    #region Property
    public  bool                isPointerDown           { get { return m_isPointerDown; } }
    public  bool                isPointerUp             { get { return m_isPointerUp; } }
    public  bool                isPointerDowned         { get { return m_isPointerDowned; } }
    #endregion // Property


    #region Widget Event
    public void onPointerDown()
    {
        m_isPointerDown = true;
        m_isPointerUp = false;
        m_isPointerDowned = true;

        Console.trace("PointerDown : " + m_isPointerDown);

        // Started by name so that reset can stop it with StopCoroutine and the same string,
        // cancelling a clear that has not yet run.
        StartCoroutine("coPointerDowned");
    }

    IEnumerator coPointerDowned()
    {
        yield return null;
        m_isPointerDown = false;
        m_isPointerUp = false;

        Console.trace("PointerDowned : " + m_isPointerDowned);
    }

    public void onPointerUp()
    {
        m_isPointerUp = true;
        m_isPointerDown = false;
        m_isPointerDowned = false;

        Console.trace("PointerUp : " + m_isPointerUp);

        StartCoroutine(coPointerUpEnd());
    }

    /// <summary>
    /// One frame after release all flags are cleared, so isPointerUp is visible for that frame
    /// only.
    /// </summary>
    public IEnumerator coPointerUpEnd()
    {
        yield return null;
        reset();
    }
    #endregion // Widget Event

    public void reset()
    {
        m_isPointerUp = false;
        m_isPointerDown = false;
        m_isPointerDowned = false;

        StopCoroutine("coPointerDowned");
    }
}
