/*
 * Root UI for the play scene. It holds references to its top and bottom bars, gauge, titles and
 * touch panel and exposes them as read-only properties. initialize sets up both bars and starts
 * with the main panel, water depth, area title and casting gauge hidden. setActiveMainPanel fades
 * the main canvas group together with the fishing button effect and chest interaction. The ByMove
 * and ByFishing variants toggle the bar panels and the move guide instead. initialize and both
 * variants keep the move guide hidden while the EN tutorial is unfinished.
 */
using UnityEngine;
using DG.Tweening;
using NLib;

public class UIPlayScene : UIScene
{
    [SerializeField]
    private UIPlayTop                   m_uiPlayTop;
    [SerializeField]
    private UIPlayBottom                m_uiPlayBottom;
    [SerializeField]
    private RectTransform               m_gainItemHolder;
    [SerializeField]
    private RectTransform               m_triggerTextHolder;
    [SerializeField]
    private UIPlayCastingPowerGauge     m_uiPlayCastingPowerGauge;
    [SerializeField]
    private UITouchPanel                m_uiMoveTouchPanel;
    [SerializeField]
    private UIWaterDepth                m_uiWaterDepth;
    [SerializeField]
    private UITitle                     m_uiTitle;
    [SerializeField]
    private UIAreaTitle                 m_uiAreaTitle;
    [SerializeField]
    private UITipWordBubble             m_uiTipWordBubble;
    [SerializeField]
    private UIMoveGuide                 m_uiMoveGuide;

    [SerializeField]
    private CanvasGroup                 m_mainCanvasGroup;
    [SerializeField]
    private GameObject                  m_objScreenBlock;

    #region Property
    public  UIPlayCastingPowerGauge     uiPlayCastingPowerGauge     { get { return m_uiPlayCastingPowerGauge; } }
    public  UIPlayBottom                uiPlayBottom                { get { return m_uiPlayBottom; } }
    public  UIPlayTop                   uiPlayTop                   { get { return m_uiPlayTop; } }
    public  UITouchPanel                uiMoveTouchPanel            { get { return m_uiMoveTouchPanel; } }
    public  UIWaterDepth                uiWaterDepth                { get { return m_uiWaterDepth; } }
    public  UITitle                     uiTitle                     { get { return m_uiTitle; } }
    public  UIAreaTitle                 uiAreaTitle                 { get { return m_uiAreaTitle; } }
    public  UIMoveGuide                 uiMoveGuide                 { get { return m_uiMoveGuide; } }
    public  RectTransform               gainItemHolder              { get { return m_gainItemHolder; } }
    public  RectTransform               triggerTextHolder           { get { return m_triggerTextHolder; } }
    public  GameObject                  objScreenBlock              { get { return m_objScreenBlock; } }
    #endregion // Property

    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(uiPlayCastingPowerGauge != null);
        Console.assert(m_uiPlayBottom != null);
        Console.assert(m_uiPlayTop != null);
        Console.assert(m_uiMoveTouchPanel != null);
        Console.assert(m_uiTitle != null);
        Console.assert(m_uiWaterDepth != null);
        Console.assert(m_uiAreaTitle != null);
        Console.assert(m_uiTipWordBubble != null);
        Console.assert(m_uiMoveGuide != null);
        Console.assert(m_gainItemHolder != null);
        Console.assert(m_triggerTextHolder != null);
        Console.assert(m_mainCanvasGroup != null);
        Console.assert(m_objScreenBlock != null);
    }
    #endregion // MonoBehaviour

    public override void initialize()
    {
        base.initialize();

        m_uiPlayTop.initialize();
        m_uiPlayBottom.initialize();

        // Hidden without fading, so the main canvas alpha is 0 and the fishing effect and chest
        // interaction are off from the start.
        setActiveMainPanel(false, false);

        m_uiWaterDepth.setActive(false);
        m_uiAreaTitle.setActive(false);

        m_uiPlayCastingPowerGauge.gameObject.SetActive(false);

        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false)
        {
            m_uiMoveGuide.gameObject.SetActive(false);
        }
    }

    public void setActiveMainPanel(bool active, bool isFade)
    {
        // When fading in, the effect and chest interaction switch on at once and the 0.2 s fade
        // follows.
        if (active && isFade)
        {
            m_uiPlayBottom.uiPlayFishingButton.setActiveEffect(true);
            m_uiPlayTop.uiPlayChestNotificator.interactable(true, false);

            TweenHelper.fadeCanvasGroup(m_mainCanvasGroup, 0, 1, 0.2f, false, Ease.Linear);
        }
        else if (!active && isFade)
        {
            // When fading out, chest interaction is cut at once, but the fishing effect turns off
            // only after alpha reaches 0.
            TweenHelper.fadeCanvasGroup(m_mainCanvasGroup, 1, 0, 0.2f, false, Ease.Linear, null, () =>
            {
                m_uiPlayBottom.uiPlayFishingButton.setActiveEffect(false);
            });

            m_uiPlayTop.uiPlayChestNotificator.interactable(false, false);
        }
        else
        {
            // Without a fade, alpha jumps straight to 1 or 0 and both the effect and chest
            // interaction follow the flag in the same call.
            m_mainCanvasGroup.alpha = active ? 1 : 0;
            m_uiPlayBottom.uiPlayFishingButton.setActiveEffect(active);
            m_uiPlayTop.uiPlayChestNotificator.interactable(active, false);
        }
    }

    /// <summary>
    /// Unlike setActiveMainPanelByFishing, this also toggles the fishing button itself and leaves
    /// the tip bubble alone.
    /// </summary>
    public void setActiveMainPanelByMove(bool active, bool isFade)
    {
        m_uiPlayBottom.setActivePanelByFishing(active, isFade);
        m_uiPlayBottom.uiPlayFishingButton.setActive(active);

        m_uiPlayTop.setActivePanelByFishing(active, isFade);

        m_uiMoveGuide.gameObject.SetActive(active);

        // This runs after the toggle above, so before the EN tutorial is done the guide ends
        // hidden even when active is true.
        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false)
        {
            m_uiMoveGuide.gameObject.SetActive(false);
        }
    }

    public void setActiveMainPanelByFishing(bool active, bool isFade)
    {         
        m_uiPlayBottom.setActivePanelByFishing(active, isFade);
        m_uiPlayTop.setActivePanelByFishing(active, isFade);

        // The tip bubble and move guide follow active at once, without fading, even when the bars
        // fade.
        m_uiTipWordBubble.gameObject.SetActive(active);
        m_uiMoveGuide.gameObject.SetActive(active);

        

        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false)
        {
            m_uiMoveGuide.gameObject.SetActive(false);
        }
    }
}
