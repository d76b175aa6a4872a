/*
 * Card for one summon entry in the book window. initialize points two embedded fish items at the
 * summoned fish and at the fish of the first condition. refresh rebuilds the card from the user's
 * condition progress and the BossTime scheduler: a running schedule for this id shows a summoned
 * panel with a countdown, otherwise the summon button and condition counter show. While
 * m_canUpdate is set, Update polls that schedule each frame and, once it is gone, refreshes the
 * book window's summon map group. onSummon asks for confirmation, performs the summon, points the
 * camera at the summoned fish and opens an observe window after the book window closes.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UISummonLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    // ================================================================
    // public variable
    // ================================================================
    public int tableId;
}

public class UISummonLayoutGroupItem : UILayoutGroupItem
{
    // ================================================================
    // public variable
    // ================================================================
    public int tableId { get { return m_tableId; } }

    // ================================================================
    // member variable
    // ================================================================
    [SerializeField]
    private Text m_textName;
    [SerializeField]
    private Text m_textDesc;
    [SerializeField]
    private Button m_btnSummon;
    [SerializeField]
    private CanvasGroup m_btnSummonCanvasGroup;
    [SerializeField]
    private Text m_textRemainTime;
    [SerializeField]
    private Text m_textConditionCount;
    [SerializeField]
    private Image m_imgDefaultPanel;
    [SerializeField]
    private GameObject m_objSummonedPanel;
    [SerializeField]
    private GameObject m_objConditionCountPanel;
    [SerializeField]
    private GameObject m_objRemainTimePanel;
    [SerializeField]
    private Image m_imgGauge;
    [SerializeField]
    private UIFishLayoutGroupItem m_fishLayoutGroupItem;
    [SerializeField]
    private UIFishLayoutGroupItem m_fishConditionLayoutGroupItem;
    /// <summary>
    /// Summon table id. A value of 0 or less leaves the card with only its reset visibility,
    /// without name or progress.
    /// </summary>
    private int m_tableId;
    /// <summary>
    /// True while a BossTime countdown for this entry is running and Update should redraw it.
    /// </summary>
    private bool m_canUpdate = false;

    // ================================================================
    // system method
    // ================================================================
    private void Awake()
    {
        Console.assert(m_btnSummon != null);
        Console.assert(m_textName != null);
        Console.assert(m_textDesc != null);
        Console.assert(m_imgGauge != null);
        Console.assert(m_textConditionCount != null);
        Console.assert(m_textRemainTime != null);
        Console.assert(m_imgDefaultPanel != null);
        Console.assert(m_objSummonedPanel != null);
        Console.assert(m_btnSummonCanvasGroup != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        var castedCreateData = createData as UISummonLayoutGroupItemCreateData;
        m_tableId = castedCreateData.tableId;

        var summonRow = GameTableManager.instance.getRow<SummonRow>((int)eTable.Summon, m_tableId);

        var summonFishCreateData = new UIFishLayoutGroupItemCreateData();
        summonFishCreateData.tableId = summonRow.summonFishId;
        m_fishLayoutGroupItem.initialize(summonFishCreateData);

        var conditionFishCreateData = new UIFishLayoutGroupItemCreateData();
        conditionFishCreateData.tableId = summonRow.getFirstCondition().fishId;
        m_fishConditionLayoutGroupItem.initialize(conditionFishCreateData);

        refresh();
    }

    /// <summary>
    /// Points the card at another summon row without re-initializing, so the two embedded fish
    /// items keep showing the fish set in initialize.
    /// </summary>
    public void refreshData(int tableId)
    {
        m_tableId = tableId;
        refresh();
    }

    public override void refresh()
    {
        base.refresh();

        // Everything is first reset to hidden, so each branch below turns on only the panels it
        // needs; the default panel image starts enabled.
        m_btnSummon.gameObject.SetActive(false);
        m_objSummonedPanel.SetActive(false);
        m_objRemainTimePanel.SetActive(false);
        m_objConditionCountPanel.SetActive(false);
        m_imgDefaultPanel.enabled = true;

        if (0 < m_tableId)
        {
            var summonRow = GameTableManager.instance.getRow<SummonRow>((int)eTable.Summon, m_tableId);
            
            m_textName.setText(StringHelper.get(
                GameTableManager.instance.getRow<FishRow>((int)eTable.Fish, summonRow.summonFishId).nameId));

            int curCount;
            int totCount;
            User.instance.userSummon.getConditionCount(m_tableId, out curCount, out totCount);

            m_textConditionCount.setText(string.Format("{0}/{1}", curCount, totCount));
            // The gauge shows condition progress, so 3 of 5 fills 0.6. While a countdown runs,
            // Update overwrites it with elapsed time.
            m_imgGauge.fillAmount = (float)curCount / (float)totCount;

            // The summon button is enabled only on the map the user is currently on, and only once
            // every required count is met.
            if (summonRow.mapId == User.instance.userMap.curMapId && totCount <= curCount)
            {
                m_btnSummonCanvasGroup.alpha = 1.0f;
                m_btnSummon.interactable = true;
            }
            else
            {
                m_btnSummonCanvasGroup.alpha = 0.5f;
                m_btnSummon.interactable = false;
            }

            // When any BossTime schedule exists, only the entry it belongs to shows the countdown.
            // Every other entry shows its button but disabled, which stops a second summon from
            // starting while one is running. With no schedules, the button keeps the state chosen
            // above.
            if (0 < GameSchedulerManager.instance.GetScheduleWorkCount((int)eScheduler.BossTime))
            {
                var scheduleWork = GameSchedulerManager.instance.GetScheduleWork((int)eScheduler.BossTime, m_tableId);
                if (scheduleWork != null)
                {
                    m_objSummonedPanel.SetActive(true);
                    m_objRemainTimePanel.SetActive(true);
                    m_imgDefaultPanel.enabled = false;

                    m_textDesc.setText(StringHelper.get(eString.RemainTime));
                    m_canUpdate = true;
                }
                else
                {
                    m_btnSummon.gameObject.SetActive(true);
                    m_objConditionCountPanel.SetActive(true);

                    m_textDesc.setText(StringHelper.get(
                        GameTableManager.instance.getRow<FishRow>((int)eTable.Fish,
                            summonRow.getFirstCondition().fishId).nameId));
                    m_canUpdate = false;

                    m_btnSummonCanvasGroup.alpha = 0.5f;
                    m_btnSummon.interactable = false;
                }
            }
            else
            {
                m_btnSummon.gameObject.SetActive(true);
                m_objConditionCountPanel.SetActive(true);

                m_textDesc.setText(StringHelper.get(
                    GameTableManager.instance.getRow<FishRow>((int)eTable.Fish,
                        summonRow.getFirstCondition().fishId).nameId));
                m_canUpdate = false;
            }
            
            
        }
    }

    void Update()
    {
        if (m_canUpdate == false)
            return;

        var scheduleWork = GameSchedulerManager.instance.GetScheduleWork((int)eScheduler.BossTime, m_tableId);
        if (scheduleWork != null)
        {
            m_textRemainTime.setText(TimeHelper.timeSpan_MMSS(scheduleWork.RemainingTime));
            // The gauge runs down as the schedule advances: fill is one minus
            // scheduleWork.Evaluate, so 0.25 gives 0.75.
            m_imgGauge.fillAmount = 1.0f - scheduleWork.Evaluate;
        }
        else
        {
            // Expiry is handled once: polling stops and, if the book window is open, its summon
            // map group is refreshed.
            m_canUpdate = false;            
            var window = GameUIManager.instance.getWindowByPath<UIBookWindow>("UI/Window/UIBookWindow/UIBookWindow");
            if (window != null)
            {
                window.uiSummonMapLayoutGroup.refresh();
            }
        }
    }

    public void onSummon()
    {
        GameMsgManager.instance.addMsg(new MsgYesNoImageMessageWindow(eSprite.IconWarning, StringHelper.get(eString.MsgSummon),
            () =>
            {
                // The rest of this callback runs only while the book window is open. Without it,
                // the summon still happens but no camera change or observe window follows.
                User.instance.userSummon.summon(m_tableId);
                var window = GameUIManager.instance.getWindowByPath<UIBookWindow>("UI/Window/UIBookWindow/UIBookWindow");
                if (window != null)
                {
                    PlayScene playScene = null;
                    if (GameSceneManager.instance.tryGetCurrentScene<PlayScene>(eScene.Play, out playScene))
                    {
                        var summonRow = GameTableManager.instance.getRow<SummonRow>((int)eTable.Summon, m_tableId);
                        // The camera jumps straight to the fish, then follows it, and the fish is
                        // put into Patrol. When no summoned fish is found, only the pause flag
                        // below is set.
                        var fish = playScene.mapMgr.getFieldMap<FishingFieldMap>().getSummonFish(m_tableId, summonRow.summonFishId);
                        if (fish != null)
                        {
                            playScene.cameraController.setForceCameraPosition(fish.cachedTransform.position);
                            playScene.cameraController.setStateCase(CameraController.eCamera.Follow, fish.cachedTransform);
                            fish.setStateCase(Fish.eState.Patrol);
                        }

                        playScene.isPauseSummonTime = true;
                    }

                    // Lifts escape blocking and queues the observe window for when the book window
                    // closes, using the user's current summoned id at that moment.
                    window.useBlockEscapeKey = false;
                    window.onClose(() =>
                    {
                        GameUIManager.instance.openObserveSummonWindow(User.instance.userSummon.curSummonedId);
                    });
                }
            }, null, null));
    }

    /// <summary>
    /// Base disposal runs only when disposing is true.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {            
            base.Dispose(disposing);
        }
    }
}
