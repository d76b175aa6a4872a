using NLib;
using System;
using UnityEngine;

/// <summary>
/// Equipped rod by table id; the merge keeps the higher id.
/// </summary>
public class UserRodData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public int tableId;     // 최초 기본 값 지급
    }
}
