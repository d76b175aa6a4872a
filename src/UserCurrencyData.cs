/*
 * Holds the gold balance as a long in one saved record.
 */
using NLib;
using System;
using UnityEngine;

public class UserCurrencyData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public long gold;
    }
}
