using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;
using Console = NLib.Console;

/// <summary>
/// 캐스팅 - 파워
/// </summary>
public class UIPlayCastingPowerGauge : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private RectTransform       m_castingBg;

    [SerializeField]
    private Image               m_imgGauge;

    [SerializeField]
    private CanvasGroup         m_canvasGroup;
    
    private Coroutine           m_coMoveCastingBar;
    #endregion

    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(m_castingBg != null);
        Console.assert(m_imgGauge != null);
        Console.assert(m_canvasGroup != null);
    }
    #endregion

    #region Main
    /// <summary>
    /// 파워게이지 활성화 비활성화
    /// </summary>
    public void setActive(bool active)
    {
        // Turning on restarts the fill from 0 each time.
        if ( active == true )
        {
            this.gameObject.SetActive(true);
            m_coMoveCastingBar = StartCoroutine(coMoveCastingBar());
        }
        else
        {
            // Turning off resets the gauge, stops the fill coroutine if running and clears the
            // handle so a later stop does not reuse it.
            reset();

            if ( m_coMoveCastingBar != null )
            {
                StopCoroutine(m_coMoveCastingBar);
            }
            m_coMoveCastingBar = null;

            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 파워게이지 움직임
    /// </summary>
    private IEnumerator coMoveCastingBar()
    {
        m_imgGauge.fillAmount = 0.0f;

        while ( m_imgGauge.fillAmount < 1.0f )
        {
            // Fills at 1.2 per second, so an empty gauge reaches full in about 0.83 s; the last
            // step may overshoot 1 but Image clamps fillAmount.
            m_imgGauge.fillAmount += UnityEngine.Time.deltaTime * 1.2f;
            yield return null;
        }

        // Once full the gauge keeps blinking between alpha 1 and 0.3 in an endless yoyo until it
        // is killed.
        m_canvasGroup.DOFade(0.3f, 0.35f).SetEase(Ease.Linear).
            SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// 파워 게이지 리턴
    /// </summary>
    public float getCastingPowerAndStop()
    {
        // Expects the fill coroutine to have been started by setActive(true); it stops the fill
        // and the blink and restores full alpha before reading the power.
        StopCoroutine(m_coMoveCastingBar);
        m_canvasGroup.DOKill();
        m_canvasGroup.alpha = 1.0f;
        // Returned power ranges from 0 to 1.
        return m_imgGauge.fillAmount;
    }

    /// <summary>
    /// 게이지 초기화
    /// </summary>
    private void reset()
    {
        m_imgGauge.fillAmount = 0.0f;
        m_canvasGroup.DOKill();
        m_canvasGroup.alpha = 1.0f;
    }
    #endregion
}
