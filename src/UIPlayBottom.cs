/*
 * Bottom bar of the play scene. It holds the fishing button, a group of window buttons and markers
 * for the book, shop, fishnet, upgrade and aquarium menus. Marker state is read from the user
 * singleton whenever refreshMarker or one of the single refresh methods is called. setActivePanel
 * shows or hides the fishing button and the window buttons together, while setActivePanelByFishing
 * touches only the window buttons. Both end by forcing the window buttons off until the EN
 * tutorial is completed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NLib;
using Console = NLib.Console;

/// <summary>
/// 플레이씬 하단 
/// </summary>
public class UIPlayBottom : UIPanel
{
    #region Fields
    [SerializeField]
    private GameObject          m_bookMarker;                               // 도감 마커

    [SerializeField]
    private GameObject        m_shopMarker;                               // 상점 마커

    [SerializeField]
    private GameObject          m_fishnetMarker;                            // 뜰채 마커              

    [SerializeField]
    private GameObject          m_upgradeMarker;                            // 업그레이드 마커 

    [SerializeField]
    private GameObject          m_aquariumMarker;                           // 어항 마커

    [SerializeField]
    private UIPlayFishingButton m_uiPlayFishingButton;                      // 낚시버튼

    [SerializeField]
    private GameObject          m_objWindowButtons;

    [SerializeField]
    private GameObject          m_objRestoreButton;

    [SerializeField]
    private RectTransform       m_rectBottomLeft;
    #endregion

    #region Properties
    /// <summary>
    /// 낚시 입력 버튼
    /// </summary>
    public UIPlayFishingButton uiPlayFishingButton
    {
        get
        {
            return m_uiPlayFishingButton;
        }
    }
    #endregion

    #region UIPanel
    private void Awake()
    {
        Console.assert(m_bookMarker != null);
        Console.assert(m_fishnetMarker != null);
        Console.assert(m_upgradeMarker != null);
        Console.assert(m_uiPlayFishingButton != null);
        Console.assert(m_objWindowButtons != null);
        Console.assert(m_objRestoreButton != null);
        Console.assert(m_rectBottomLeft != null);
        Console.assert(m_aquariumMarker != null);

        // The restore button starts hidden. The bottom-left block is pinned to x = 0 and keeps its
        // y.
        m_objRestoreButton.SetActive(false);
        Vector2 pos = m_rectBottomLeft.anchoredPosition;
        pos.x = 0;
        m_rectBottomLeft.anchoredPosition = pos;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        base.initialize();

        m_uiPlayFishingButton.initialize();
        // Markers are computed here once, and later changes need an explicit refresh call. Until
        // the EN tutorial is completed, the window buttons stay hidden.
        refreshMarker();

        if ( NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false )
        {
            m_objWindowButtons.SetActive(false);
        }
    }
    #endregion

    #region Main
    /// <summary>
    ///  상점, 창고 숨기거나 보여주기, 낚시 버튼은 따로 숨겨져야하므로 따로 제작해서 작동.
    /// </summary>
    /// <param name="active"></param>
    /// <param name="isFade"></param>
    public void setActivePanel(bool active, bool isFade, float fadeTime = 0.2f)
    {
        if ( active == true && isFade == true )
        {
            // Both objects are activated before the 0-to-1 fade so they fade in instead of popping
            // in. The fishing button's own setActive still keeps it hidden until its tutorial step
            // is done.
            m_uiPlayFishingButton.setActive(true); // 나타나기 전에 낚시버튼부터 나타나게 하기.
            m_objWindowButtons.SetActive(true);

            TweenHelper.fadeCanvasGroup(this.gameObject, 0.0f, 1.0f, fadeTime);
        }
        else if ( active == false && isFade == true )
        {
            // On fade-out the objects stay active while the alpha goes to 0, and they are
            // deactivated only in the completion callback.
            TweenHelper.fadeCanvasGroup(this.gameObject, 1.0f, 0.0f, fadeTime, false, DG.Tweening.Ease.Linear, null, () =>
            {
                m_uiPlayFishingButton.setActive(false);
                m_objWindowButtons.SetActive(false);
            });
        }
        else
        {
            m_uiPlayFishingButton.setActive(active);
            m_objWindowButtons.SetActive(active);
        }

        // Runs after every branch. During a fade-out it hides the window buttons immediately
        // instead of waiting for the fade to finish.
        if ( NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false )
        {
            m_objWindowButtons.SetActive(false);
        }
    }

    /// <summary>
    /// Fishing-time variant that fades only the window buttons object, leaving the fishing button
    /// and the rest of the bar untouched. It ends with the same tutorial check.
    /// </summary>
    public void setActivePanelByFishing(bool active, bool isFade, float fadeTime = 0.2f)
    {
        if (active == true && isFade == true)
        {
            m_objWindowButtons.SetActive(true);
            TweenHelper.fadeCanvasGroup(m_objWindowButtons, 0.0f, 1.0f, fadeTime);
        }
        else if (active == false && isFade == true)
        {
            TweenHelper.fadeCanvasGroup(m_objWindowButtons, 1.0f, 0.0f, fadeTime, false, DG.Tweening.Ease.Linear, null, () =>
            {
                m_objWindowButtons.SetActive(false);
            });
        }
        else
        {
            m_objWindowButtons.SetActive(active);
        }

        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.EN) == false)
        {
            m_objWindowButtons.SetActive(false);
        }   
    }

    /// <summary>
    /// 마커 새로고침
    /// </summary>
    public void refreshMarker()
    {
        // Each refresher reads the current user state and sets its own marker, so one refresher's
        // result never feeds into another.
        refreshBookMarker();
        refreshFishnetMarker();
        refreshShopMarker();
        refreshUpgradeMarker();
        refreshAquariumMarker();
    }

    /// <summary>
    /// 어항 마커 
    /// </summary>
    public void refreshAquariumMarker()
    {
        bool isEmpty = NonMonoSingleton<User>.instance.userAquarium.isFishEmpty(NonMonoSingleton<User>.instance.userInfo.curAquariumId);
        // With fish present, the marker is shown only when the aquarium-fish scheduler has no
        // pending work. If that scheduler is not found, the marker keeps its previous state.
        if (isEmpty == false)
        {
            Scheduler scheduler = MonoSingleton<GameSchedulerManager>.instance.GetScheduler((int)GameSchedulerManager.eWork.AquariumFish);
            if (scheduler != null)
            {
                m_aquariumMarker.SetActive(scheduler.GetScheduleWorkCount() > 0 ? false : true);
            }
        }
        else
        {
            m_aquariumMarker.SetActive(false);
        }
    }

    /// <summary>
    /// 필드 마커 새로고침 [뜰채 숫자 표시]
    /// </summary>
    public void refreshFishnetMarker()
    {
        int maxCarry = NonMonoSingleton<User>.instance.userStatus.maxCarry;
        int carry = NonMonoSingleton<User>.instance.userCarry.count;

        // Shown once the carried count reaches capacity: 10 of 10 turns it on, and 9 of 10 turns
        // it off.
        m_fishnetMarker.SetActive(maxCarry <= carry ? true : false);
    }

    /// <summary>
    /// 도감 마커 새로고침
    /// </summary>
    public void refreshBookMarker()
    {
        // Starts from the quest result. The later checks can only switch the marker on, never off:
        // any acquired but not yet entered map, or an available summon, also lights it.
        m_bookMarker.SetActive(NonMonoSingleton<User>.instance.userQuest.isCompleted(eQuestSlot.Normal) ||
            NonMonoSingleton<User>.instance.userQuest.isCompleted(eQuestSlot.Hard) ? true : false);

        foreach ( KeyValuePair<int, UserMap.Map> iter in NonMonoSingleton<User>.instance.userMap.getEnumerator() )
        {
            UserMap.Map map = iter.Value;

            if ( map.isAcquired == true && map.isEntry == false )
            {
                m_bookMarker.SetActive(true);
                // One such map is enough, so the loop stops at the first one.
                break;
            }
        }

        if ( NonMonoSingleton<User>.instance.userSummon.canSummon() == true )
        {
            m_bookMarker.SetActive(true);
        }
    }

    /// <summary>
    /// 상점 마커 새로고침
    /// </summary>
    public void refreshShopMarker()
    {
        // Lit if any of crew, boat or option item has something that can be acquired.
        if ( NonMonoSingleton<User>.instance.userCrew.canAcquires() == true ||
            NonMonoSingleton<User>.instance.userBoat.canAcquires() == true ||
            NonMonoSingleton<User>.instance.userOptionItem.canAcquires() == true )
        {
            m_shopMarker.SetActive(true);
        }
        else
        {
            m_shopMarker.SetActive(false);
        }
    }

    /// <summary>
    /// 업그레이드 마커 새로고침
    /// </summary>
    public void refreshUpgradeMarker()
    {
        // Lit if any of rod, reel or fishing line can be upgraded.
        if ( NonMonoSingleton<User>.instance.userRod.canUpgrade() == true ||
            NonMonoSingleton<User>.instance.userReel.canUpgrade() == true ||
            NonMonoSingleton<User>.instance.userFishLine.canUpgrade() == true )
        {
            m_upgradeMarker.SetActive(true);
        }
        else
        {
            m_upgradeMarker.SetActive(false);
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Event : 도감 열기 버튼 이벤트
    /// </summary>
    public void onOpenBookWindow()
    {
        MonoSingleton<GameUIManager>.instance.openBookWindow(new UIBookWindowCreateData());
    }

    /// <summary>
    /// Event : 캐리 열기 버튼
    /// </summary>
    public void onOpenCarryWindow()
    {
        MonoSingleton<GameUIManager>.instance.openCarryWindow(new UIGameWindowCreateData());
    }

    /// <summary>
    /// Event : 박스 열기 버튼
    /// </summary>
    public void onOpenBoxMenuWindow()
    {
        MonoSingleton<GameUIManager>.instance.openBoxMenuWindow(new UIBoxMenuWindowCreateData());
    }

    /// <summary>
    /// Event : 상점 열기 버튼
    /// </summary>
    public void onOpenShopWindow()
    {
        MonoSingleton<GameUIManager>.instance.openShopWindow(new UIShopWindowCreateData());
    }

    public void onRestore()
    {
    }
    public void onNotifyTest()
    {
    }

    public void onOpenAquarium()
    {
        // Goes to the aquarium by posting a message to the message manager instead of loading the
        // scene here.
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgLoadScenePlayToAquarium());
    }
    #endregion
}
