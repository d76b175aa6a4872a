using System;
using NLib;

/// <summary>
/// Rewarded ads. The callback gets whether the ad was watched to the end; once the user has bought
/// no-ads, no ad is shown and the reward comes at once.
/// </summary>
public class GameAdsManager : MonoSingleton<GameAdsManager>
{
    public void showAds(eAdsSystem type, Action<bool> callback)
    {
        if (NonMonoSingleton<User>.instance.userInfo.isNoAds)
        {
            callback(true);
            return;
        }

        RewardedAds.show(type.ToString(), callback);
    }

    public void noAds()
    {
        NonMonoSingleton<User>.instance.userInfo.isNoAds = true;
    }
}
