using NLib;
using System;
using System.Collections.Generic;

/// <summary>
/// Completed tutorial ids, and whether every tutorial was completed (or skipped) at once.
/// </summary>
public class UserTutorialData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<int> completeIds = new List<int>();
        public bool isAllCompleted;
    }
}
