using System;
using UnityEngine;

/// <summary>
/// Full-screen block behind a window or a tutorial step; a tap on it runs the action it was given.
/// </summary>
public class UIWindowBlock : MonoBehaviour
{
    private Action m_onClick;

    public void setOnClick(Action onClick)
    {
        m_onClick = onClick;
    }

    /// <summary>
    /// Event : the block's button.
    /// </summary>
    public void onClick()
    {
        if (m_onClick != null)
        {
            m_onClick();
        }
    }
}
