using System.Collections;
using UnityEngine;

/// <summary>
/// A short pooled UI effect (the tap effect): placed on the UI canvas, it plays for its duration
/// and goes back to the pool.
/// </summary>
public class UICommonEffect : GameBasePool
{
    [SerializeField] private float m_duration = 0.5f;

    public void initialize(Vector3 position, Vector3 eulerAngles, Vector3 scale)
    {
        transform.SetParent(GameUIManager.instance.getCanvas().transform);
        transform.position = position;
        transform.localEulerAngles = eulerAngles;
        transform.localScale = scale;

        StartCoroutine(coPlay());
    }

    private IEnumerator coPlay()
    {
        // Real time, so the effect also ends while the game is paused.
        yield return new WaitForSecondsRealtime(m_duration);
        Dispose();
    }
}
