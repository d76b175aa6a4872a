/*
 * Records used coupon codes in a set so that each code is accepted only once. setData and saveData
 * have empty bodies, so the set is kept only in memory.
 */
using System;
using System.Collections.Generic;
using NLib;

public class UserCoupon : UserBase
{
	HashSet<string> m_useCoupons = new HashSet<string>();

	public UserCoupon()
	{

	}

	public override void initialize()
	{
		base.initialize();
	}

	public bool isUsed( string coupon )
	{
		return m_useCoupons.Contains( coupon );
	}

	public void useCoupon( string coupon )
	{
		// A repeated code returns before saving.
		if( m_useCoupons.Contains( coupon ) ) { return; }

		m_useCoupons.Add( coupon );

		saveData();
	}

	public override void setData( SerializeData data )
	{
	}

	public override void saveData()
	{
	}
}
