/*
 * Fishing input button of the play scene with two faces, casting and reeling, of which setMode
 * shows at most one. Visibility depends on tutorial step 5: initialize and setActive both keep the
 * object hidden until that step is complete, whatever the caller asks. initialize also resets the
 * mode to casting. setActiveEffect toggles the glow particle object independently of the mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;
using Console = NLib.Console;

public class UIPlayFishingButton : UITouchPanel
{
    /// <summary>
    /// None hides both buttons. Casting and Reeling each show only their own button.
    /// </summary>
    public enum Mode
    {
        None = 0,
        Casting,
        Reeling,
    }
    #region Fields
    [SerializeField]
    private Button              m_btnCasting;

    [SerializeField]
    private Button              m_btnReeling;

    [SerializeField]
    private ParticleSystem      m_objEffect;
    #endregion

    #region UIPanel
    private void Awake()
    {
        Console.assert(m_btnCasting != null);
        Console.assert(m_btnReeling != null);
        Console.assert(m_objEffect != null);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        base.initialize();
        setMode(Mode.Casting);

        if ( NonMonoSingleton<User>.instance.userTutorial.isCompleted(5) == false )
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }
    #endregion

    #region Main
    public void setActive(bool active)
    {
        // A request to show is ignored until tutorial step 5 is completed, while a request to hide
        // always takes effect.
        if ( NonMonoSingleton<User>.instance.userTutorial.isCompleted(5) == false )
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// 낚시버튼 빛효과 활성화
    /// </summary>
    public void setActiveEffect(bool active)
    {
        m_objEffect.gameObject.SetActive(active);
    }

    /// <summary>
    /// 버튼 상태 변경
    /// </summary>
    public void setMode(Mode mode)
    {
        switch ( mode )
        {
            case Mode.None:
                m_btnCasting.gameObject.SetActive(false);
                m_btnReeling.gameObject.SetActive(false);
                break;

            case Mode.Casting:
                m_btnCasting.gameObject.SetActive(true);
                m_btnReeling.gameObject.SetActive(false);
                break;

            case Mode.Reeling:
                m_btnCasting.gameObject.SetActive(false);
                m_btnReeling.gameObject.SetActive(true);
                break;
        }
    }
    #endregion
}
