/*
 * Persists the free-gold ad cooldown as the start time of a timer scheduler in the AdsFreeGold
 * group. setData recreates that timer from the saved start time, using the interval of the
 * FreeGold row in the AdsSystem table, and then syncs the group. saveData reads the running timer
 * back and stores its start as a string, or an empty string when no timer exists.
 */
using System;
using NLib;

public class UserShopFreeGold : UserBase
{
    private static Action<int> m_endCallBack;
    
    public override void initialize()
    {
        base.initialize();
    }

    public override void setData(SerializeData data)
    {
        if (!isInitialized)
        {
            return;
        }

        if (null == data)
        {
            return;
        }
        
        UserShopFreeGoldData.Data userData = data as UserShopFreeGoldData.Data;
        
        // The interval is read in seconds and becomes the timer's period.
        AdsSystemRow adsSystemRow = NonMonoSingleton<GameTableManager>.instance.getRow<AdsSystemRow>(eTable.AdsSystem, (int)eAdsSystem.FreeGold);
        float interval = adsSystemRow.intervalTime;
            
        // An empty or unparsable start time skips creating the timer, but the group is still
        // synced below.
        if (!string.IsNullOrEmpty(userData.startTime) && DateTime.TryParse(userData.startTime, out DateTime startTime))
        {
            MonoSingleton<GameSchedulerManager>.instance.CreateScheduler(
                eSchedulerType.Timer,  
                (int)eSchdulerGroupKey.AdsFreeGold, 
                startTime, 
                TimeSpan.FromSeconds(interval),
                result =>
                {
                        
                }, 
                false);
        }
            
        syncScheduler();
    }
    
    public void syncScheduler()
    {
        MonoSingleton<GameSchedulerManager>.instance.SyncScheduleWork(eSchedulerType.Timer, (int)eSchdulerGroupKey.AdsFreeGold);
        MonoSingleton<GameSchedulerManager>.instance.SyncScheduleTime(eSchedulerType.Timer, (int)eSchdulerGroupKey.AdsFreeGold);
    }

    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }

        UserShopFreeGoldData.Data data = new UserShopFreeGoldData.Data();
        
        ScheduleWork scheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(eSchedulerType.Timer, (int)eSchdulerGroupKey.AdsFreeGold);
        if (null != scheduleWork)
        {
            // DateTime.ToString formats with the current culture, the same culture
            // DateTime.TryParse reads with in setData.
            data.startTime = scheduleWork.StartTime.ToString();
        }
        else
        {
            data.startTime = string.Empty;
        }

        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserShopFreeGoldData, UserShopFreeGoldData.Data>(eUserDataKey.ShopFreeGold, data);
    }
}
