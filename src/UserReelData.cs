using NLib;
using System;
using UnityEngine;

/// <summary>
/// Equipped reel by table id.
/// </summary>
public class UserReelData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public int tableId;     // 최초 기본 값 지급
    }
}
