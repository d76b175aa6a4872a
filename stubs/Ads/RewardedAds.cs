// Stand-in for the rewarded video ad service: every ad is watched to the end at once; prints each one shown.
using System;

public static class RewardedAds
{
    public static void show(string placement, Action<bool> closeCallback)
    {
        Console.WriteLine("[Ads] rewarded ad " + placement + ": watched");
        closeCallback(true);
    }
}
