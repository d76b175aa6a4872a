/*
 * Stores used coupon codes in a HashSet, so each code is held once.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserCouponData : DataSerializerData
{
    [Serializable]
    public class Data : SerializeData
    {
        public HashSet<string> useCoupons = new HashSet<string>();
    }
}
