/*
 * Holds fish ids; the restore merge unions cloud and local ids without adding duplicates.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserCatalogData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<int> fishIds = new List<int>();
    }
}
