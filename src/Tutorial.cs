/*
 * Base for tutorial steps on the UI canvas, each driven by one TutorialRow. initialize stores the
 * row and close callback, shows the skip object if the row allows it and may stop time. It then
 * hides the canvas group, waits openDelayTime in real time, fades in over fadeOpenTime and calls
 * the subclass hook begin. A subclass calls complete to save and log the step, then close, which
 * fades out, waits closeDelayTime, restores time scale 1 unless time was already stopped at
 * initialize, and hands itself to the callback. onSkipAll asks the player whether to skip every
 * tutorial.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// closeCallback is called with the tutorial itself once the close delay ends; the manager passes
/// its own close here.
/// </summary>
public class TutorialCreateData
{
    public Action<Tutorial> closeCallback;
    public TutorialRow tutorialRow;
}

public class Tutorial : MonoBehaviour, IDisposable
{
    [SerializeField] private CanvasGroup m_canvasGroup;
    [SerializeField] private RectTransform m_blockCircle;
    [SerializeField] private UnityEvent m_disposeEvent;
    [SerializeField] private GameObject m_objSkip;

    protected TutorialRow m_tutorialRow;
    private Action<Tutorial> m_closeCallback;
    private bool m_isTweening;
    private bool m_isDelay;
    /// <summary>
    /// True when time scale was already zero or less at initialize; the close sequence then leaves
    /// time as it is.
    /// </summary>
    private bool m_isPrevTimeStop;
    private bool m_isOpenSkipWindow;
    private bool m_isSkipping;

    protected RectTransform blockCircle
    {
        get { return m_blockCircle; }
    }

    protected TutorialRow tutorialRow
    {
        get { return m_tutorialRow; }
    }

    protected bool isTweening
    {
        get { return m_isTweening; }
    }

    protected bool isDelay
    {
        get { return m_isDelay; }
    }

    public int tableId
    {
        get { return m_tutorialRow.id; }
    }

    public int nextTableId
    {
        get { return m_tutorialRow.nextId; }
    }

    public bool isOpenSkipWindow
    {
        get { return m_isOpenSkipWindow; }
    }

    private void Awake()
    {
        NLib.Console.assert(m_blockCircle != null);
        NLib.Console.assert(m_canvasGroup != null);
    }

    public virtual void initialize(TutorialCreateData createData)
    {
        m_tutorialRow = createData.tutorialRow;
        m_closeCallback = createData.closeCallback;
        if (m_objSkip != null)
        {
            m_objSkip.SetActive(m_tutorialRow.useSkip);
        }
        if (Time.timeScale <= 0)
        {
            m_isPrevTimeStop = true;
        }
        
        // Time is stopped only after the check above, so a step that stops time itself still
        // restores scale 1 on close.
        if (m_tutorialRow.isTimeStop)
        {
            Time.timeScale = 0f;
        }

        StartCoroutine(coOpenDelay());
    }

    public void setCanvasAlpha(float alpha)
    {
        m_canvasGroup.alpha = alpha;
    }

    protected virtual void begin()
    {
    }

    private IEnumerator coOpenDelay()
    {
        m_canvasGroup.alpha = 0;

        m_isDelay = true;

        // Real-time waits keep the open and close delays running while time scale is 0.
        yield return new WaitForSecondsRealtime(m_tutorialRow.openDelayTime);

        m_isDelay = false;

        fadeOpen();

        begin();
    }

    private IEnumerator coCloseDelay()
    {
        m_isDelay = true;

        yield return new WaitForSecondsRealtime(m_tutorialRow.closeDelayTime);

        m_isDelay = false;

        if (!m_isPrevTimeStop)
        {
            Time.timeScale = 1f;
        }
        
        // No null check is needed here, because fadeClose starts this coroutine only when the
        // callback and the row are both set.
        m_closeCallback(this);
    }

    public void complete()
    {
        if(m_tutorialRow != null)
        {
            NLib.NonMonoSingleton<User>.instance.userTutorial.complete(m_tutorialRow.id);
            FirebaseAnalytics.logEvent(string.Format("EventTutorialComplete_" + m_tutorialRow.id));
        }
    }

    public virtual void close()
    {
        fadeClose();
    }

    private void fadeOpen()
    {
        m_isTweening = true;

        TweenHelper.fadeCanvasGroup(m_canvasGroup, 0, 1, m_tutorialRow.fadeOpenTime, true, Ease.Linear, null, () =>
        {
            m_isTweening = false;
        });
    }

    private void fadeClose()
    {
        m_isTweening = true;

        TweenHelper.fadeCanvasGroup(m_canvasGroup, 1, 0, m_tutorialRow.fadeCloseTime, true, Ease.Linear, null, () =>
        {
            m_isTweening = false;

            // Without a callback or a row the fade just ends, leaving the object alive at alpha 0.
            if (m_closeCallback != null && m_tutorialRow != null)
            {
                StartCoroutine(coCloseDelay());
            }
        });
    }

    public void onEventCloseWindow()
    {
        UIGameWindow window = GameUIManager.instance.getLastWindow<UIGameWindow>();
        if (window != null)
        {
            window.onClose();
        }
    }

    public void onEventOpenReserveWindow()
    {
        // Once skip-all is confirmed, reserve-window requests are dropped.
        if(m_isSkipping == true)
        {
            return;
        }
        GameMsgManager.instance.addMsg(new MsgOpenReserveWindow());
    }

    public void onEventActiveFishingButton()
    {
        PlayScene playScene;
        if (GameSceneManager.instance.tryGetCurrentScene(eScene.Play, out playScene))
        {
            var uiPlayScene = playScene.getUI<UIPlayScene>();
            uiPlayScene.uiPlayBottom.uiPlayFishingButton.setActive(true);
        }
    }

    public void onEventActiveMainUI()
    {
        PlayScene playScene;
        if (GameSceneManager.instance.tryGetCurrentScene(eScene.Play, out playScene))
        {
            var uiPlayScene = playScene.getUI<UIPlayScene>();
            uiPlayScene.uiPlayBottom.setActivePanel(true, true, 0.5f);
            uiPlayScene.uiPlayTop.setActivePanel(true, true, 0.5f);
        }
    }

    /// <summary>
    /// Stops time and hides the canvas while the yes/no window is up. Each of the three actions
    /// runs closeCallback, which puts time scale back to 0 if it was already stopped and to 1
    /// otherwise, restores alpha 1 and clears m_isOpenSkipWindow. Only the first action also sets
    /// m_isSkipping, has the manager complete all tutorials and reload, and disposes the current
    /// tutorial.
    /// </summary>
    public void onSkipAll()
    {
        var isPrevStopTime = false;
        if (Time.timeScale <= 0)
        {
            
            isPrevStopTime = true;
        }
        else
        {
            Time.timeScale = 0;
        }

        setCanvasAlpha(0);

        Action closeCallback = () =>
        {
            if (isPrevStopTime)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1.0f;
            }

            setCanvasAlpha(1.0f);

            m_isOpenSkipWindow = false;
        };

        m_isOpenSkipWindow = true;

        GameMsgManager.instance.addMsg(new MsgYesNoImageMessageWindow(eSprite.IconWarning,
            StringHelper.get(eString.MsgSkipTutorial),
            () =>
        {
            m_isSkipping = true;
            closeCallback();
            NLib.NonMonoSingleton<TutorialManager>.instance.skipAll();
            NLib.NonMonoSingleton<TutorialManager>.instance.Dispose();
        },
            () =>
        {
            closeCallback();
        },
            () =>
            {
                closeCallback();
            }));

        VibrationManager.triggerWarning();
    }

    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Invokes the dispose event and destroys the GameObject only when disposing is true; an
    /// override must call base to keep that.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            forceDisposeEvent();
            Destroy(gameObject);
        }
    }

    public void forceDisposeEvent()
    {
        if (m_disposeEvent != null)
        {
            m_disposeEvent.Invoke();
        }
    }
}
