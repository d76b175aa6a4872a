using NLib;
using System;
using UnityEngine;

/// <summary>
/// Equipped fishing line by table id.
/// </summary>
public class UserFishLineData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        /// <summary>
        /// Default is 0 until a first value is granted.
        /// </summary>
        public int tableId;     // 최초 기본 값 지급
    }
}
