using NLib;
using System;
using System.Collections.Generic;

/// <summary>
/// Catch counts toward each summon row's conditions, and the running summon with its timer start.
/// </summary>
public class UserSummonData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public List<SummonData> summonDatas = new List<SummonData>();
        public int curSummonedId;
        public string startTime;
    }

    public class SummonData
    {
        public int tableId;
        public List<int> conditionCounts = new List<int>();     // one per condition, in row order
    }
}
