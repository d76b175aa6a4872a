/*
 * Holds the current reserve table id, its end time as a string, and a reward flag.
 */
using NLib;
using System;
using UnityEngine;

public class UserDailyReserveData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public int curTableId;
        public string reserveEndTime;   // 예약이 끝나는 시간	(LocalTime)
        public bool isGetReward;
    }
}
