/*
 * Stores owned boats by table id plus the equipped id; restore unions the lists and takes equipId
 * from local.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserBoatData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<BoatData> boatDatas = new List<BoatData>();
        public int equipId;      // 장착아이템 
    }

    public class BoatData
    {
        public int tableId;
    }
}
