/*
 * Holds the gold balance, starting from the common table's default. increaseGold and decreaseGold
 * animate a counter from the old value to the new one, post a message to refresh the can-acquire
 * markers, play the coin sound, report the new total to analytics and save. decreaseGold does not
 * check the balance itself. Callers use canDecreaseGold first.
 */
using NLib;

public class UserCurrency : UserBase
{
	long m_gold;

	public UserCurrency()
	{

	}

	public long gold
	{
		get { return m_gold; }
	}

	public override void initialize()
	{
		base.initialize();

		m_gold = NonMonoSingleton<GameTableManager>.instance.getCommonIntValue( eCommon.DefaultGold );
	}

	/// <summary>
	/// The balance may reach zero but not go below it. With 100 gold, a cost of 100 passes and a
	/// cost of 101 fails.
	/// </summary>
	public bool canDecreaseGold( long _gold )
	{
		if( m_gold - _gold < 0 )
		{
			return false;
		}

		return true;
	}

	public void increaseGold( long _gold )
	{
		// The counter starts before the addition, so it runs from the old balance to the new one.
		MonoSingleton<TextCounterManager>.instance.run<GoldTextCounterListener>( m_gold, (m_gold + _gold) );
		m_gold += _gold;

        MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshCanAcquiresMarker() );

        MonoSingleton<SoundManager>.instance.play( eResource.SeGetCoin, SoundType.SE );
        
		FirebaseAnalytics.setUserPropertyGold( m_gold );

		saveData();
	}

	public void decreaseGold( long _gold )
	{
		MonoSingleton<TextCounterManager>.instance.run<GoldTextCounterListener>( m_gold, (m_gold - _gold) );
		m_gold -= _gold;

        MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshCanAcquiresMarker() );

        MonoSingleton<SoundManager>.instance.play( eResource.SeGetCoin, SoundType.SE );

		FirebaseAnalytics.setUserPropertyGold( m_gold );

		saveData();
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		UserCurrencyData.Data userCurrencyData = data as UserCurrencyData.Data;

		m_gold = userCurrencyData.gold;
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var userCurrencyData = new UserCurrencyData.Data();
		userCurrencyData.gold = m_gold;

		var serializer = new UserDataSerializer();
		serializer.setData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency, userCurrencyData );
	}
}
