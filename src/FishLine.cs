/*
 * Draws the line as three points, rod end, midpoint and hook, each time its owner calls update;
 * Unity does not call that lowercase method. While loose, the midpoint drops by m_looseSag.
 */
using UnityEngine;
using NLib;

/// <summary>
/// The line from the rod end to the hook: straight while tight, sagging in the middle while loose.
/// </summary>
public class FishLine : MonoBehaviour
{
    [SerializeField] private LineRenderer m_lineRenderer;
    [SerializeField] private float m_looseSag = 0.8f;

    private Transform m_rodEnd;
    private Transform m_hook;
    private bool m_isTight;
    private readonly Vector3[] m_points = new Vector3[3];

    private void Awake()
    {
        Console.assert(m_lineRenderer != null);
    }

    public void initialize(Transform rodEnd, Transform hook)
    {
        // The renderer must hold the same number of points as m_points before SetPositions.
        m_lineRenderer.positionCount = m_points.Length;
        setLine(rodEnd, hook);
    }

    public void setLine(Transform rodEnd, Transform hook)
    {
        m_rodEnd = rodEnd;
        m_hook = hook;
    }

    public void excuteTight()
    {
        m_isTight = true;
    }

    public void excuteLoose()
    {
        m_isTight = false;
    }

    public void update()
    {
        m_points[0] = m_rodEnd.position;
        m_points[2] = m_hook.position;
        m_points[1] = Vector3.Lerp(m_points[0], m_points[2], 0.5f);
        if (m_isTight == false)
        {
            // With the rod end at (0,2) and the hook at (4,-2), the midpoint is (2,0), and a loose
            // line moves it to (2,-0.8).
            m_points[1].y -= m_looseSag;
        }

        m_lineRenderer.SetPositions(m_points);
    }
}
