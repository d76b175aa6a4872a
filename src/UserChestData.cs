/*
 * Stores per-chest reward entries with an opened flag, saved and loaded together as one record.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserChestData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<ChestData> chestDatas = new List<ChestData>();
    }

    public class ChestData
    {
        public int tableId;
        public int itemId;
        public int rewardCount;
        public bool isOpened;
    }
}
