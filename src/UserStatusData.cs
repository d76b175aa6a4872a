using NLib;
using System;

/// <summary>
/// The default bait size (an eSizeType value) the bait resets to.
/// </summary>
public class UserStatusData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public int defulatBaitSize;
    }
}
