/*
 * A saved day counter and next login time, with the time kept as a string.
 */
using NLib;
using System;
using UnityEngine;

public class UserContinuousLoginBaitData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public int day;
        public string nextLoginTime;
    }
}
