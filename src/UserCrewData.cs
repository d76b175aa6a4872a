/*
 * Owned crews by table id plus the equipped id; restore unions the crews and keeps the local
 * equipped id.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserCrewData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public int m_equipId;           // 장착아이템
        public List<CrewData> crewDatas = new List<CrewData>();
    }

    public class CrewData
    {
        public int tableId;
    }
}
