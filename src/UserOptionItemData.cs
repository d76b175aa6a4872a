/*
 * Holds owned option items with count, equip and new-acquired flags, saved as one list under one
 * key.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserOptionItemData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<OptionItemData> items = new List<OptionItemData>();
    }

    public class OptionItemData
    {
        public int tableId;
        public int count;
        public bool isEquip;
        public bool isNewAcquired;
    }
}
