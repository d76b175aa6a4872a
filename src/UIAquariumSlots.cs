/*
 * Bottom slot strip of the aquarium. It owns a fish layout group, a collapsible panel and a pair
 * of buttons that show either "expand" or "max reached" for the user's current aquarium.
 * initialize builds the layout group and sets the button state, and refresh redoes both; it is
 * called after every successful expansion. onExpandSlot prices the next slot from the slot table
 * and opens a buy window. That window's callback, paid in gold or by watching an ad, adds the slot
 * and refreshes. onShowOrHide slides and dims the panel by its own height.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;
using Console = NLib.Console;

/// <summary>
/// 어항 하단 슬롯
/// </summary>
public class UIAquariumSlots : UIPanel
{
    #region Fields
    [SerializeField]
    private RectTransform       m_panel;

    [SerializeField]
    private GameObject          m_objExpand;

    [SerializeField]
    private GameObject          m_objMax;

    [SerializeField]
    private UIAquariumFishLayoutGroup m_aquariumFishLayoutGroup;

    [SerializeField]
    private RectTransform       m_rectTriangle;

    /// <summary>
    /// True while the panel is slid down. It starts false, so the first onShowOrHide call hides the
    /// panel.
    /// </summary>
    private bool                m_isHide;
    #endregion

    #region Properties
    /// <summary>
    /// 어항 물고기 관리
    /// </summary>
    public UIAquariumFishLayoutGroup aquariumFishLayoutGroup
    {
        get
        {
            return m_aquariumFishLayoutGroup;
        }
    }
    #endregion

    #region UIGameWindow
    private void Awake()
    {
        Console.assert(m_panel != null);
        Console.assert(m_objExpand != null);
        Console.assert(m_objMax != null);
        Console.assert(m_aquariumFishLayoutGroup != null);
        Console.assert(m_rectTriangle != null);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        base.initialize();

        m_aquariumFishLayoutGroup.initialize(new UILayoutGroupCreateData());
        refreshButton();
    }
    #endregion

    #region Events
    /// <summary>
    /// Event: 숨기기 보여주기 버튼
    /// </summary>
    public void onShowOrHide()
    {
        if ( m_isHide == true )
        {
            // Showing: the panel slides from one panel height below the origin back to zero over
            // 0.5 seconds (a 200-unit-tall panel starts at y = -200). Its alpha goes from 0.5 to
            // 1, and the arrow is turned to -90 degrees.
            TweenHelper.moveRectTransform(m_panel, new Vector2(0.0f, m_panel.sizeDelta.y * -1.0f),
                                          Vector2.zero, 0.5f, false, Ease.OutQuad);
            TweenHelper.fadeCanvasGroup(m_panel.gameObject, 0.5f, 1.0f, 0.5f, false, Ease.OutQuad);

            m_rectTriangle.rotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
            m_isHide = false;
        }
        else
        {
            // Hiding: the panel slides down by its own height and dims to half alpha rather than
            // vanishing, and the arrow turns to -270 degrees. The flag flips as soon as the tweens
            // are started, not when they end.
            TweenHelper.moveRectTransform(m_panel, Vector2.zero,
                                          new Vector2(0.0f, m_panel.sizeDelta.y * -1.0f), 0.5f, false, Ease.OutQuad);
            TweenHelper.fadeCanvasGroup(m_panel.gameObject, 1.0f, 0.5f, 0.5f, false, Ease.OutQuad);

            m_rectTriangle.rotation = Quaternion.Euler(0.0f, 0.0f, -270.0f);
            m_isHide = true;
        }
    }

    /// <summary>
    /// 버튼 새로 고침
    /// </summary>
    private void refreshButton()
    {
        int aquariumId = NonMonoSingleton<User>.instance.userInfo.curAquariumId;

        // Exactly one of the two objects is active: the expand button while slots remain, and the
        // max marker once isMaxSlot reports the limit.
        if ( NonMonoSingleton<User>.instance.userAquarium.isMaxSlot(aquariumId) == false )        // 수집함 확장버튼
        {
            m_objExpand.SetActive(true);
            m_objMax.SetActive(false);
        }
        else
        {
            m_objExpand.SetActive(false);
            m_objMax.SetActive(true);
        }
    }

    /// <summary>
    /// 새로 고침
    /// </summary>
    public override void refresh()
    {
        refreshButton();
        m_aquariumFishLayoutGroup.refresh();
    }

    /// <summary>
    /// Event: 수집함 확장 버튼
    /// </summary>
    public void onExpandSlot()
    {
        int aquariumId = NonMonoSingleton<User>.instance.userInfo.curAquariumId;

        // Rechecks the limit at click time, so a click while at the maximum does nothing.
        if ( NonMonoSingleton<User>.instance.userAquarium.isMaxSlot(aquariumId) == false )
        {
            // The slot table row is looked up by the current slot count. An aquarium with 3 slots
            // is therefore charged the price stored in row 3.
            AquariumSlotRow slotRow = NonMonoSingleton<GameTableManager>.instance.getRow<AquariumSlotRow>(
                (int)GameTableManager.eType.AquariumSlot, NonMonoSingleton<User>.instance.userAquarium.getSlotCount(aquariumId));

            UIBuyWindowCreateData cd = new UIBuyWindowCreateData();
            cd.price = slotRow.price;
            cd.desc = StringHelper.get(eString.AskExpandSlot);

            // A price type other than gold or ads sets neither callback, but the buy window below
            // is still opened.
            if ( slotRow.priceType == ePriceType.Gold )
            {
                cd.yesCallback = (window) =>
                {
                    // Nothing changes unless canDecreaseGold passes. When it does, the slot is
                    // added, then gold is taken, then the UI refreshes. The window is closed only
                    // on this success path.
                    if ( NonMonoSingleton<User>.instance.userCurrency.canDecreaseGold(slotRow.price) == true )
                    {
                        NonMonoSingleton<User>.instance.userAquarium.addSlot(aquariumId);
                        NonMonoSingleton<User>.instance.userCurrency.decreaseGold(slotRow.price);
                        refresh();

                        MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.MsgAcquire, StringHelper.get(eString.Slot)));
                        window.onCloseImmediate();
                    }
                    else
                    {
                        // Passes the shortfall to the not-enough-gold window: a price of 500 with
                        // 320 gold gives 180. The buy window stays open.
                        MonoSingleton<GameUIManager>.instance.openNotEnoughGoldWindow(Math.Abs(slotRow.price - NonMonoSingleton<User>.instance.userCurrency.gold));
                    }
                };
            }
            else if ( slotRow.priceType == ePriceType.Ads )
            {
                cd.adsCallback = (window) =>
                {
                    // No currency is spent on this path. The slot is added only when the ad result
                    // is true; a false result leaves the user data and the window unchanged.
                    MonoSingleton<GameAdsManager>.instance.showAds(eAdsSystem.ExpandAquariumSlot, (result) =>
                    {
                        if ( result == true )
                        {
                            FirebaseAnalytics.logEvent("EventAds", "AdsReward", "AdsRewardExpandAquariumSlot");

                            NonMonoSingleton<User>.instance.userAquarium.addSlot(aquariumId);
                            refresh();

                            MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.MsgAcquire, StringHelper.get(eString.Slot)));
                            window.onCloseImmediate();
                        }
                    });
                };
            }

            MonoSingleton<GameUIManager>.instance.openBuyWindow(cd);
        }
    }
    #endregion
}
