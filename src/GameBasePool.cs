using System.Collections;
using NLib;
using UnityEngine;

/// <summary>
/// A pooled object of the game; Dispose hands it back to GamePoolManager. One given a return time (an
/// effect) disposes itself that many seconds after it is popped.
/// </summary>
public class GameBasePool : BasePool
{
    [SerializeField] private float m_returnTime;

    private void OnEnable()
    {
        if (0 < m_returnTime)
        {
            StartCoroutine(coDispose());
        }
    }

    private IEnumerator coDispose()
    {
        yield return new WaitForSeconds(m_returnTime);
        Dispose();
    }
}
