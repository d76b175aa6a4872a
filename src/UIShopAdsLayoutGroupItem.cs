/*
 * Shop entry whose price is watching an ad. The ads table row linked from the inherited shop row
 * decides whether the offer has a cooldown. Without an interval, the entry shows the get label and
 * pays out after each shown ad. With one, a Shop scheduler entry keyed by the ads-system id acts
 * as the cooldown: it is created after a reward, saved, and polled each frame in Update to show
 * the time left. m_canUpdate gates that polling; OnEnable sets it, it is cleared when the
 * scheduler entry is gone, and a reward sets it again.
 */
using NLib;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class UIShopAdsLayoutGroupItem : UIShopLayoutGroupItem
{
    // ================================================================
    // member variable
    // ================================================================
    [SerializeField]
    private Text m_textRemainTime;
    /// <summary>
    /// True only while a cooldown countdown should be redrawn each frame.
    /// </summary>
    private bool m_canUpdate = false;

    // ================================================================
    // system method
    // ================================================================
    private void Awake()
    {
        Console.assert(m_textRemainTime != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);
    }

    private void OnEnable()
    {
        // m_shopRow is set by initialize, so an enable before initialization skips this setup and
        // leaves polling off.
        if (m_shopRow != null)
        {
            var adsRow = GameTableManager.instance.getRow<AdsSystemRow>((int)eTable.AdsSystem, m_shopRow.adsSystemId);
            if (adsRow.intervalTime <= 0)
            {
                m_canUpdate = false;
                m_textRemainTime.setText(StringHelper.get(eString.Get));
            }
            else
            {
                m_canUpdate = true;
            }
        }
    }

    void Update()
    {
        if (m_canUpdate == false)
            return;

        var scheduleWork = GameSchedulerManager.instance.GetScheduleWork((int)eScheduler.Shop, m_shopRow.adsSystemId);
        if (scheduleWork != null)
        {
            
            m_textRemainTime.setText(TimeHelper.timeSpan_MMSS(scheduleWork.RemainingTime));
        }
        else
        {
            // A missing scheduler entry means the cooldown has ended. Polling stops and the label
            // returns to the get text until the next reward restarts it.
            m_canUpdate = false;
            m_textRemainTime.setText(StringHelper.get(eString.Get));
        }
    }

    public override void onClick()
    {
        var adsRow = GameTableManager.instance.getRow<AdsSystemRow>((int)eTable.AdsSystem, m_shopRow.adsSystemId);
        if (adsRow.intervalTime <= 0)
        {
            // For offers without a cooldown, the reward runs inside the ad callback and only when
            // the ad was actually shown. Gold is a random amount between the row's min and max.
            GameAdsManager.instance.showAds((eAdsSystem)m_shopRow.adsSystemId, (isShowed) =>
            {
                if (isShowed == true)
                {
                    var rewardRow = GameTableManager.instance.getRow<RewardRow>((int)eTable.Reward, m_shopRow.rewardId);
                    if (rewardRow.rewardType == eRewardType.Gold)
                    {
                        int rewardAmount = SystemRandom.range(rewardRow.minCount, rewardRow.maxCount);
                        User.instance.userCurrency.increaseGold(rewardAmount);
                        GameUIManager.instance.openGoldToastWindow(StringHelper.get(eString.MsgAcquire, StringHelper.get(eString.Gold)), rewardAmount);
                    }

                    if(m_shopRow.adsSystemId == (int)eAdsSystem.ShopFreeGold)
                    {
                        FirebaseAnalytics.logEvent("EventAds", "AdsReward", "AdsRewardShopFreeGold");
                    }
                }                
            });
        }
        else
        {
            var scheduleWork = GameSchedulerManager.instance.GetScheduleWork((int)eScheduler.Shop, m_shopRow.adsSystemId);
            // An existing scheduler entry means the cooldown is still running, so the click is
            // ignored.
            if (scheduleWork == null)
            {
                GameAdsManager.instance.showAds((eAdsSystem)m_shopRow.adsSystemId, (isShowed) =>
                {                      
                    if (isShowed == true)
                    {
                        var rewardRow = GameTableManager.instance.getRow<RewardRow>((int)eTable.Reward, m_shopRow.rewardId);
                        if (rewardRow.rewardType == eRewardType.Gold)
                        {
                            int rewardAmount = 0;
                            // Equal bounds take the fixed amount directly; otherwise the amount is
                            // drawn between min and max.
                            if (rewardRow.minCount == rewardRow.maxCount)
                            {
                                rewardAmount = rewardRow.maxCount;
                                User.instance.userCurrency.increaseGold(rewardAmount);
                            }
                            else
                            {
                                rewardAmount = SystemRandom.range(rewardRow.minCount, rewardRow.maxCount);
                                User.instance.userCurrency.increaseGold(rewardAmount);
                            }

                            float intervalTime = adsRow.intervalTime;
                            // Starts a cooldown from now that lasts intervalTime seconds, for
                            // example 300 seconds. The completion callback is empty because Update
                            // detects expiry by the entry disappearing.
                            GameSchedulerManager.instance.CreateScheduler((int)eScheduler.Shop,
                                    m_shopRow.adsSystemId,
                                    System.DateTime.Now,
                                    System.TimeSpan.FromSeconds(intervalTime),
                                    (result) =>
                                    {
                                    },
                                    false);

                            GameSchedulerManager.instance.saveShopScheduler();

                            // Turns back on the per-frame countdown that Update switched off when
                            // the previous cooldown ended.
                            m_canUpdate = true;

                            GameUIManager.instance.openGoldToastWindow(StringHelper.get(eString.MsgAcquire, StringHelper.get(eString.Gold)), rewardAmount);

                            if (m_shopRow.adsSystemId == (int)eAdsSystem.ShopFreeGold)
                            {
                                FirebaseAnalytics.logEvent("EventAds", "AdsReward", "AdsRewardShopFreeGold");
                            }
                        }
                    }                    
                });
            }
        }
    }
}
