/*
 * Top bar of the aquarium. initialize passes setup on to the safe panel, and two button handlers
 * open the shop on a fixed tab and the aquarium tip window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;
using Console = NLib.Console;

/// <summary>
/// 어항 GNB
/// </summary>
public class UIAquariumTop : UIPanel
{
    #region Fields
    [SerializeField]
    private UIAquariumSafe      m_uiAquariumSafe;
    #endregion

    #region Properties
    /// <summary>
    /// 어항 금고
    /// </summary>
    public UIAquariumSafe uiAquariumSafe
    {
        get
        {
            return m_uiAquariumSafe;
        }
    }
    #endregion

    #region UIGameWindow
    private void Awake()
    {
        Console.assert(m_uiAquariumSafe != null);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        base.initialize();

        m_uiAquariumSafe.initialize();
    }
    #endregion

    #region Events
    /// <summary>
    /// Event : 상점 버튼 이벤트
    /// </summary>
    public void onOpenShop()
    {
        UIShopWindowCreateData cd = new UIShopWindowCreateData();
        // Opens the shop on tab 3, the same tab the play scene info bar opens.
        cd.tabId = 3;

        MonoSingleton<GameUIManager>.instance.openShopWindow(cd);
    }

    /// <summary>
    /// Event : 튜토리얼 버튼 이벤트
    /// </summary>
    public void onOpenTip()
    {
        MonoSingleton<GameUIManager>.instance.openAquariumTipWindow(new UIGameWindowCreateData());
    }
    #endregion
}
