/*
 * Holds the current map id and per-map entry flags; in restore, isEntry can only turn true and
 * curMapId comes from local.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserMapData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public int curMapId;
        public List<MapData> mapDatas = new List<MapData>();
    }

    public class MapData
    {
        public int tableId;
        public bool isEntry;       // 맵 큰 항목 markObjects (UI) ... 
    }
}
