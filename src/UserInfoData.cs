/*
 * Holds general flags, a caught-fish count, and sound and vibration toggles; the toggles default
 * to on for a new record.
 */
using NLib;
using System;
using UnityEngine;

public class UserInfoData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public bool isAskReview;
        public bool isNoAds;
        public bool isShowCartoon;

        public long caughtFishCount = 0;
        
        public bool isActiveBgm = true;
        public bool isActiveSE = true;
        public bool isActiveVibration = true;
    }
}
