/*
 * Tracks, for every row of the map table, whether the map is acquired and whether it has been
 * entered, plus the current map id. Map 1 starts acquired, entered and current. acquire and entry
 * set their flags and save, and the curMapId setter also saves. The saved data lists only acquired
 * maps with their entry flag. setData clears everything and applies that list again.
 */
using System.Collections.Generic;
using NLib;

public class UserMap : UserBase
{
	public class Map
	{
		public bool isAcquired;
		public bool isEntry;
	}

	Dictionary<int, Map> m_maps = new Dictionary<int, Map>();

	int m_curMapId = 1;
	public int curMapId
	{
		get { return m_curMapId; }
		// Any value is stored and saved without checking that the map is acquired.
		set { m_curMapId = value; saveData(); }
	}

	public UserMap()
	{

	}

	public override void initialize()
	{
		base.initialize();

		var mapTable = NonMonoSingleton<GameTableManager>.instance.getTable<MapTable>( (int)eTableKey.Map );

		mapTable.forEach<MapRow>(
			( int id, MapRow mapRow ) =>
			{
				var map = new Map();

				if( id == 1 )
				{
					map.isAcquired = true;
					map.isEntry = true;
					m_curMapId = id;
				}

				m_maps.Add( id, map );
			} );
	}

	public Dictionary<int, Map>.Enumerator getEnumerator()
	{
		return m_maps.GetEnumerator();
	}

	public void acquire( int tableId )
	{
		Map map;
		if( m_maps.TryGetValue( tableId, out map ) )
		{
			map.isAcquired = true;

			saveData();
		}
	}

	public bool isAcquired( int tableId )
	{
		Map map;
		if( m_maps.TryGetValue( tableId, out map ) )
		{
			return map.isAcquired;
		}

		return false;
	}

	/// <summary>
	/// Builds a new list on each call, in dictionary enumeration order.
	/// </summary>
	public List<int> getAcquired()
	{
		List<int> acquired = new List<int>();

		Dictionary<int, Map>.Enumerator enumerator = m_maps.GetEnumerator();
		while( enumerator.MoveNext() )
		{
			Map map = enumerator.Current.Value;
			if( map.isAcquired )
			{
				acquired.Add( enumerator.Current.Key );
			}
		}

		return acquired;
	}

	public void entry( int tableId )
	{
		Map map;
		if( m_maps.TryGetValue( tableId, out map ) )
		{
			map.isEntry = true;

			saveData();
		}
	}

	public bool isEntry( int tableId )
	{
		Map map;
		if( m_maps.TryGetValue( tableId, out map ) )
		{
			return map.isEntry;
		}

		return false;
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		// Clearing first makes maps absent from the save unacquired and unentered, and resets the
		// current map to 1.
		resetData();

		var userMapData = data as UserMapData.Data;

		for( int i = 0; i < userMapData.mapDatas.Count; ++i )
		{
			int tableId = userMapData.mapDatas[i].tableId;

			Map map;
			if( m_maps.TryGetValue( tableId, out map ) )
			{
				map.isAcquired = true;

				// Map 1 is always marked as entered when it is in the saved list, whatever flag
				// was saved.
				if( tableId == 1 )
				{
					map.isEntry = true;
				}
				else
				{
					map.isEntry = userMapData.mapDatas[i].isEntry;
				}
			}
		}

		// A stored id of 0 or less loads as 1. Any positive id is kept without checking it against
		// the table.
		m_curMapId = ( userMapData.curMapId <= 0 ) ? 1 : userMapData.curMapId;
	}

	/// <summary>
	/// Map 1 loses its flags here too and gets them back only if the saved list includes it.
	/// </summary>
	void resetData()
	{
		Dictionary<int, Map>.Enumerator mapEnumerator = m_maps.GetEnumerator();
		while( mapEnumerator.MoveNext() )
		{
			var map = mapEnumerator.Current.Value;
			map.isAcquired = false;
			map.isEntry = false;
		}

		m_curMapId = 1;
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var data = new UserMapData.Data();

		Dictionary<int, Map>.Enumerator mapEnumerator = m_maps.GetEnumerator();
		while( mapEnumerator.MoveNext() )
		{
			// Unacquired maps are left out, so their entry flags are not saved.
			if( mapEnumerator.Current.Value.isAcquired )
			{
				var mapData = new UserMapData.MapData();

				mapData.tableId = mapEnumerator.Current.Key;
				mapData.isEntry = mapEnumerator.Current.Value.isEntry;

				data.mapDatas.Add( mapData );
			}
		}

		data.curMapId = m_curMapId;

		var serializer = new UserDataSerializer();
		serializer.setData<UserMapData, UserMapData.Data>( eUserDataKey.Map, data );
	}
}
