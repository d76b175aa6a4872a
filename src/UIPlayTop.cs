/*
 * Top bar of the play screen, holding the option button, play info, chest notificator and the
 * quest and summon mini panels. initialize sets up each child and hides the bar while the EN
 * tutorial is unfinished. setActivePanel shows or hides the whole bar and fades the CanvasGroup on
 * this object. setActivePanelByFishing fades only the fishing sub-panel and toggles play info and
 * chest interaction. In both, play info stays hidden until that tutorial is completed.
 */
using UnityEngine;
using DG.Tweening;
using NLib;

public class UIPlayTop : UIPanel
{
    [SerializeField]
    private UIPlayInfo                          m_uiPlayInfo;
    [SerializeField]
    private UIPlayChestNotificator              m_uiPlayChestNotificator;
    [SerializeField]
    private UIQuestMini                         m_uiQuestMini;
    [SerializeField]
    private UISummonMini                        m_uiSummonMini;
    [SerializeField]
    private GameObject                          m_objOption;

    [SerializeField]
    private CanvasGroup                         m_fishingPanelCanvasGroup;

    #region Property
    public  UIPlayInfo                          uiPlayInfo                  { get { return m_uiPlayInfo; } }
    public  UIPlayChestNotificator              uiPlayChestNotificator      { get { return m_uiPlayChestNotificator; } }
    public  UIQuestMini                         uIQuestMini                 { get { return m_uiQuestMini; } }
    public  UISummonMini                        uiSummonMini                { get { return m_uiSummonMini; } }
    #endregion // Property

    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(m_uiPlayInfo != null);
        Console.assert(m_uiPlayChestNotificator != null);
        Console.assert(m_objOption != null);
        Console.assert(m_fishingPanelCanvasGroup != null);
        Console.assert(m_uiQuestMini != null);
        Console.assert(m_uiSummonMini != null);
    }
    #endregion // MonoBehaviour

    public override void initialize()
    {
        base.initialize();

        m_uiPlayInfo.initialize();
        m_uiPlayChestNotificator.initialize(new UILayoutGroupCreateData());
        m_uiQuestMini.initialize();
        m_uiSummonMini.initialize();

        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false)
        {
            setActivePanel(false, false);
        }
    }

    public void onOpenOptionWindow()
    {
        MonoSingleton<GameUIManager>.instance.openOptionWindow(new UIOptionWindowCreateData());
    }

    public void setActivePanel(bool active, bool isFade, float fadeTime = 0.2f)
    {
        // When fading in, the children are activated before the alpha tween so they are visible as
        // it rises; when fading out, they are deactivated only in the completion callback, after
        // alpha reaches 0.
        if (active && isFade)
        {
            m_objOption.SetActive(true);
            m_uiPlayInfo.gameObject.SetActive(true);
            m_uiPlayChestNotificator.gameObject.SetActive(true);
            m_uiQuestMini.gameObject.SetActive(true);
            m_uiSummonMini.gameObject.SetActive(true);

            // This needs a CanvasGroup on this GameObject, fetched on each call.
            TweenHelper.fadeCanvasGroup(GetComponent<CanvasGroup>(), 0, 1, fadeTime, false, Ease.Linear);
        }
        else if (!active && isFade)
        {
            TweenHelper.fadeCanvasGroup(GetComponent<CanvasGroup>(), 1, 0, fadeTime, false, Ease.Linear, null, () =>
            {
                m_objOption.SetActive(false);
                m_uiPlayInfo.gameObject.SetActive(false);
                m_uiPlayChestNotificator.gameObject.SetActive(false);
                m_uiQuestMini.gameObject.SetActive(false);
                m_uiSummonMini.gameObject.SetActive(false);
            });
        }
        else
        {
            m_objOption.SetActive(active);
            m_uiPlayInfo.gameObject.SetActive(active);
            m_uiPlayChestNotificator.gameObject.SetActive(active);
            m_uiQuestMini.gameObject.SetActive(active);
            m_uiSummonMini.gameObject.SetActive(active);
        }

        // In the fade-out branch the children are switched off later by the callback, so this
        // check only forces play info off at once.
        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false)
        {
            m_uiPlayInfo.gameObject.SetActive(false);
        }
    }

    public void setActivePanelByFishing(bool active, bool isFade, float fadeTime = 0.2f)
    {
        if (active && isFade)
        {
            m_uiPlayInfo.gameObject.SetActive(true);
            // Unlike the no-fade branch, the chest notificator receives isFade, which is true
            // here.
            m_uiPlayChestNotificator.interactable(true, isFade);

            TweenHelper.fadeCanvasGroup(m_fishingPanelCanvasGroup, 0, 1, fadeTime, false, Ease.Linear);
        }
        else if (!active && isFade)
        {
            // Play info is deactivated only after the fishing canvas group reaches alpha 0, while
            // chest interaction is switched off at once.
            TweenHelper.fadeCanvasGroup(m_fishingPanelCanvasGroup, 1, 0, fadeTime, false, Ease.Linear, null, () =>
            {
                m_uiPlayInfo.gameObject.SetActive(false);
            });

            m_uiPlayChestNotificator.interactable(false, isFade);
        }
        else
        {
            // Without a fade, the fishing canvas group's alpha is left as it is; only play info
            // and chest interaction change.
            m_uiPlayInfo.gameObject.SetActive(active);
            m_uiPlayChestNotificator.interactable(active, false);
        }

        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false)
        {
            m_uiPlayInfo.gameObject.SetActive(false);
        }
    }
}
