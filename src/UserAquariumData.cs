/*
 * Holds saved aquarium state: each aquarium's table id, slot count, stored gold, feed timer and
 * the fish inside, with all times kept as strings.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserAquariumData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<AquariumData> aquariumDatas = new List<AquariumData>();
    }

    public class AquariumData
    {
        public int tableId;
        /// <summary>
        /// The restore merge keeps the larger of the cloud and local values here.
        /// </summary>
        public int slotCount;
        public long safeGold;
        public string feedSchedulerTime;   // 스케줄러 시간 갱신시각
        public List<AquariumFishData> fishDatas = new List<AquariumFishData>();
    }

    public class AquariumFishData
    {
        public int fishId;
        public string fishEndStartSchedulerTime; // 스케줄러 시간 ( 시작시간 + ( 길이 * 속도 ))
        public string fishCollectFinalSchedulerTime; // 스케줄러 시간 ( 시작시간 + ( 길이 * 속도 * 10 ) ) * 두배
    }

}
