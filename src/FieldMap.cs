using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A map's field where fish swim; the map manager holds one (the sea or the aquarium) and every
/// active fish in it is updated each frame.
/// </summary>
public abstract class FieldMap : MonoBehaviour
{
    protected List<Fish> m_fishes = new List<Fish>();

    public abstract void initialize();

    public abstract Rect getFieldArea();

    /// <summary>
    /// Fish views are named after their table id.
    /// </summary>
    protected static string getFishPath(int tableId)
    {
        return "Fish/Fish" + tableId;
    }

    private void Update()
    {
        for (int i = 0; i < m_fishes.Count; ++i)
        {
            if (m_fishes[i].gameObject.activeSelf)
            {
                m_fishes[i].update();
            }
        }
    }
}
