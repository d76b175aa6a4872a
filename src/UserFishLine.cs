/*
 * Tracks the fishing line's upgrade step as a fish-line table row id and caches that row's length.
 * level and upgradePrice look up the current row on each read. upgrade moves to the row's nextId
 * when it is above eTableId.None, reports the new level to analytics, saves and recalculates the
 * user status. Only the row id is saved. setData clamps it into the range 1 to rowCount and reads
 * the length again from the table.
 */
using NLib;

public class UserFishLine : UserBase
{
	float m_length;
	int m_tableId = 1;

	public UserFishLine()
	{

	}

	public int tableId
	{
		get { return m_tableId; }
	}

	public float length
	{
		get { return m_length; }
	}
	
	public int level
	{
		get { return NonMonoSingleton<GameTableManager>.instance.getRow<FishLineRow>( (int)eTableKey.FishLine, m_tableId ).level; }
	}

	public int upgradePrice
	{
		get { return NonMonoSingleton<GameTableManager>.instance.getRow<FishLineRow>( (int)eTableKey.FishLine, m_tableId ).upgradePrice; }
	}

	public override void initialize()
	{
		base.initialize();

		FishLineRow row = NonMonoSingleton<GameTableManager>.instance.getRow<FishLineRow>( (int)eTableKey.FishLine, 1 );
		m_tableId = row.id;
		m_length = row.length;
	}

	public void upgrade()
	{
		if( 0 < m_tableId )
		{
			FishLineRow row = NonMonoSingleton<GameTableManager>.instance.getRow<FishLineRow>( (int)eTableKey.FishLine, m_tableId );
			// A nextId at or below eTableId.None marks the last step, so nothing changes.
			if( (int)eTableId.None < row.nextId )
			{
				FishLineRow nextRow = NonMonoSingleton<GameTableManager>.instance.getRow<FishLineRow>( (int)eTableKey.FishLine, row.nextId );
				m_tableId = nextRow.id;
				m_length = nextRow.length;

				FirebaseAnalytics.setUserPropertyUpgrade( "User_FishLine", nextRow.level );

				saveData();

				User.instance.userStatus.calculate();
			}
		}
	}

	public bool canUpgrade()
	{
		if( isMaxLevel() )
		{
			return false;
		}

		FishLineRow row = NonMonoSingleton<GameTableManager>.instance.getRow<FishLineRow>( (int)eTableKey.FishLine, m_tableId );
		// The price is the current row's upgradePrice, checked against the gold balance without
		// spending it.
		if( User.instance.userCurrency.canDecreaseGold( row.upgradePrice ) )
		{
			return true;
		}

		return false;
	}

	public bool isMaxLevel()
	{
		FishLineTable table = NonMonoSingleton<GameTableManager>.instance.getTable<FishLineTable>( (int)eTableKey.FishLine );
		// Compares the row id with the table's row count, so an id equal to rowCount counts as the
		// top level.
		if( table.rowCount <= m_tableId )
		{
			return true;
		}

		return false;
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		var userFishLineData = data as UserFishLineData.Data;

		var table = NonMonoSingleton<GameTableManager>.instance.getTable<FishLineTable>( (int)eTableKey.FishLine );

		// With 10 rows, a saved id of 15 loads as 10, 0 loads as 1, and 7 stays 7.
		if( table.rowCount < userFishLineData.tableId )
		{
			m_tableId = table.rowCount;
		}
		else
		{
			m_tableId = ( userFishLineData.tableId <= 0 ) ? 1 : userFishLineData.tableId;
		}

		FishLineRow row = NonMonoSingleton<GameTableManager>.instance.getRow<FishLineRow>( (int)eTableKey.FishLine, m_tableId );
		// The length is not saved, so it is always taken from the row that was loaded.
		m_length = row.length;
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var userFishLineData = new UserFishLineData.Data();
		userFishLineData.tableId = m_tableId;

		var serializer = new UserDataSerializer();
		serializer.setData<UserFishLineData, UserFishLineData.Data>( eUserDataKey.FishLine, userFishLineData );
	}
}
