/*
 * A plain saved record holding one list of ints, read and written as a whole.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserCarryData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<int> carryDatas = new List<int>();   // 소유한 운반테이블아이디
    }
}
