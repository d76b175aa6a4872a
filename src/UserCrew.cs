/*
 * Holds an ownership flag for every row of the crew table, plus the id of the equipped crew.
 * initialize creates one entry per row, with crew 1 owned and equipped. acquire and equip change
 * that state, post UI refresh messages, recalculate the user status and save. The saved data lists
 * only owned crew ids and the equipped id.
 */
using System.Collections.Generic;
using NLib;

public class UserCrew : UserBase
{
	public class Crew
	{
		public bool isAcquired;
	}

	int m_equipId = 1;
	Dictionary<int, Crew> m_crews = new Dictionary<int, Crew>();

	public UserCrew()
	{

	}

	public int equipId
	{
		get { return m_equipId; }
	}

	public override void initialize()
	{
		base.initialize();

		var crewTable = NonMonoSingleton<GameTableManager>.instance.getTable<CrewTable>( (int)eTableKey.Crew );

		// The dictionary only ever holds ids from the crew table, so acquire on an unknown id does
		// nothing and isAcquired returns false.
		crewTable.forEach<CrewRow>(
			( int id, CrewRow row ) =>
			{
				var crew = new Crew();

				if( id == 1 )
				{
					crew.isAcquired = true;
					m_equipId = id;
				}

				// Add throws on a repeated id, so this setup must run only once per instance.
				m_crews.Add( id, crew );
			} );
	}

	public void acquire( int tableId )
	{
		Crew crew;
		if( m_crews.TryGetValue( tableId, out crew ) )
		{
			crew.isAcquired = true;

			MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshCrew() );

			User.instance.userStatus.calculate();

			saveData();
		}
	}

	/// <summary>
	/// Returns true as soon as any unowned crew's table price can be paid from current gold. Owned
	/// crews are skipped whatever their price.
	/// </summary>
	public bool canAcquires()
	{
		var crewTable = NonMonoSingleton<GameTableManager>.instance.getTable<CrewTable>( (int)eTableKey.Crew );
		Dictionary<int, Crew>.Enumerator crewEnumerator = m_crews.GetEnumerator();
		while( crewEnumerator.MoveNext() )
		{
			var crew = crewEnumerator.Current.Value;
			if( crew.isAcquired == false )
			{
				var row = crewTable.getRow<CrewRow>( crewEnumerator.Current.Key );
				if( User.instance.userCurrency.canDecreaseGold( row.price ) )
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool isAcquired( int tableId )
	{
		Crew crew;
		if( m_crews.TryGetValue( tableId, out crew ) )
		{
			return crew.isAcquired;
		}

		return false;
	}

	public void equip( int tableId )
	{
		// equip does not check that the crew is owned.
		m_equipId = tableId;

		MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshCrew() );

		MonoSingleton<GameMsgManager>.instance.addMsg( new MsgChangeCrew() );

		User.instance.userStatus.calculate();

		saveData();
	}

	public Dictionary<int, Crew>.Enumerator getCrewsEnumerator()
	{
		return m_crews.GetEnumerator();
	}

	void resetData()
	{
		Dictionary<int, Crew>.Enumerator crewEnumerator = m_crews.GetEnumerator();
		while( crewEnumerator.MoveNext() )
		{
			var crew = crewEnumerator.Current.Value;
			crew.isAcquired = false;
		}
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		// Clearing every flag first means crews missing from the saved list end up unowned. Saved
		// ids that are not in the table are ignored.
		resetData();

		var crewData = data as UserCrewData.Data;

		for( int i = 0; i < crewData.crewDatas.Count; ++i )
		{
			Crew crew;
			if( m_crews.TryGetValue( crewData.crewDatas[i].tableId, out crew ) )
			{
				crew.isAcquired = true;
			}
		}

		// A saved equipped id that is not owned falls back to 1. For example, an equipped id of 4
		// with crew 4 absent from the list loads as 1.
		m_equipId = ( isAcquired( crewData.m_equipId ) ) ? crewData.m_equipId : 1;
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var data = new UserCrewData.Data();

		Dictionary<int, Crew>.Enumerator crewEnumerator = m_crews.GetEnumerator();
		while( crewEnumerator.MoveNext() )
		{
			if( crewEnumerator.Current.Value.isAcquired )
			{
				var crewData = new UserCrewData.CrewData();

				crewData.tableId = crewEnumerator.Current.Key;

				data.crewDatas.Add( crewData );
			}
		}

		data.m_equipId = m_equipId;

		var serializer = new UserDataSerializer();
		serializer.setData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew, data );
	}


}
