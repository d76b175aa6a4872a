using UnityEngine;

/// <summary>
/// The play scene's day cycle: dayEvaluate runs from 0 to 1 over one day of m_dayTime seconds and
/// starts again at 0.
/// </summary>
public class DayController : MonoBehaviour
{
    [SerializeField]
    private float m_dayTime = 600.0f;

    private float m_dayEvaluate;

    public float dayEvaluate
    {
        get { return m_dayEvaluate; }
    }

    public void initialize(float dayEvaluate)
    {
        m_dayEvaluate = dayEvaluate;
    }

    private void Update()
    {
        m_dayEvaluate = Mathf.Repeat(m_dayEvaluate + Time.deltaTime / m_dayTime, 1.0f);
    }
}
