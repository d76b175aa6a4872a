/*
 * Holds one start time, kept as a string, for the free gold shop.
 */
using NLib;
using System;
using UnityEngine;

public class UserShopFreeGoldData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public string startTime; // utcTime
    }
}
