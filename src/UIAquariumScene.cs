/*
 * Top-level UI for the aquarium scene. It holds the slot strip, the top bar, the area title and
 * the main canvas, and Awake checks that all four are assigned. initialize sets up the slots and
 * the top bar before starting the area title for the aquarium area. Other code shows or hides the
 * main canvas through setActiveMainPanel, and onExit leaves the scene by queuing one scene-load
 * item for the play scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;
using Console = NLib.Console;

/// <summary>
/// 어항씬
/// </summary>
public class UIAquariumScene : UIScene
{
    #region Fields
    [SerializeField]
    private Canvas m_mainCanvas;

    [SerializeField]
    private UIAquariumSlots m_uiAquariumSlots;

    [SerializeField]
    private UIAreaTitle m_uiAreaTitle;

    [SerializeField]
    private UIAquariumTop m_uiAquariumTop;
    #endregion

    #region Properties
    /// <summary>
    /// 상단 UI
    /// </summary>
    public UIAquariumTop uiAquariumTop
    {
        get
        {
            return m_uiAquariumTop;
        }
    }

    /// <summary>
    /// 슬롯 UI
    /// </summary>
    public UIAquariumSlots uiAquariumSlots
    {
        get
        {
            return m_uiAquariumSlots;
        }
    }

    /// <summary>
    /// 메인 캔버스
    /// </summary>
    public Canvas mainCanvas
    {
        get
        {
            return m_mainCanvas;
        }
    }
    #endregion

    #region UIScene
    private void Awake()
    {
        // Checks that each serialized reference was assigned, because initialize and the
        // properties use all four without null checks.
        Console.assert(m_uiAquariumSlots != null);
        Console.assert(m_uiAreaTitle != null);
        Console.assert(m_mainCanvas != null);
        Console.assert(m_uiAquariumTop != null);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        base.initialize();

        m_uiAquariumSlots.initialize();
        m_uiAquariumTop.initialize();

        m_uiAreaTitle.run(eAreaType.Aquarium);
    }
    #endregion

    #region Main
    /// <summary>
    /// 메인 캔버스 열기
    /// </summary>
    public void setActiveMainPanel(bool active, bool isFade)
    {
        // When fading in, the canvas is enabled first so the 0-to-1 alpha tween over 0.2 seconds
        // can be seen. When fading out, the canvas stays enabled while the scene object's alpha
        // goes to 0, and it is disabled only in the completion callback. Without fading, the
        // canvas is switched at once.
        if ( active && isFade == true )
        {
            mainCanvas.enabled = true;
            TweenHelper.fadeCanvasGroup(mainCanvas.gameObject, 0.0f, 1.0f, 0.2f);
        }
        else if ( !active && isFade == true )
        {
            TweenHelper.fadeCanvasGroup(this.gameObject, 1.0f, 0.0f, 0.2f, false, Ease.Linear, null, () =>
            {
                mainCanvas.enabled = false;
            });
        }
        else
        {
            mainCanvas.enabled = active;
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Event: 나가기 버튼
    /// </summary>
    public void onExit()
    {
        // Leaves the aquarium by starting a loading container that holds a single item, which
        // loads the play scene with default load data.
        GameSceneLoadingContainer container = new GameSceneLoadingContainer();
        GameLoadingItemLoadScene item = new GameLoadingItemLoadScene(eScene.Play, new GameLoadSceneData());
        container.add(item);
        container.start();
    }
    #endregion
}
