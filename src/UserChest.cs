/*
 * Keeps the player's chests in a dictionary keyed by a small integer uid taken from a fixed pool,
 * and caps how many chests exist at a maximum read from the common table. initialize reads that
 * cap and fills the pool with uids 1 to 20. acquireChest takes the next uid from the pool and
 * removeChest puts it back, also clearing that uid from the play-scene chest notificator. saveData
 * writes the chests without their uids. setData rebuilds the pool and hands out fresh uids in load
 * order, so a chest's uid can differ after a reload. setData and saveData return early while
 * isInitialized is false.
 */
using System.Collections.Generic;
using NLib;
using UnityEngine;

public class UserChest : UserBase
{
	public class Chest
	{
		public int tableId;
		public int uid;
		public int itemId;
		public int rewardCount;
		public bool isOpened;
	}

	/// <summary>
	/// Pool uids start at 1, so 0 is never issued, which removeChest's check for a positive uid
	/// relies on.
	/// </summary>
	const int PoolSize = 20;

	int m_maxChest;
	Queue<int> m_uidPool = new Queue<int>();
	Dictionary<int, Chest> chests = new Dictionary<int, Chest>();

	public UserChest()
	{

	}

	public override void initialize()
	{
		base.initialize();

		m_maxChest = NonMonoSingleton<GameTableManager>.instance.getRow<CommonRow>((int)eTableKey.Common, (int)eCommon.MaxChest).intValue;

		initializeUIdPool();
	}

	void initializeUIdPool()
	{
		// Clearing first keeps a second call from queuing duplicate uids.
		m_uidPool.Clear();
		for( int i = 0; i < PoolSize; ++i )
		{
			m_uidPool.Enqueue( i + 1 );
		}
	}

	public Dictionary<int, Chest>.Enumerator getEnumerator()
	{
		return chests.GetEnumerator();
	}

	public int getTableId( int uid )
	{
		if( chests.ContainsKey( uid ) )
		{
			return chests[uid].tableId;
		}

		return (int)eTableId.None;
	}

	public bool isOpened( int uid )
	{
		if( chests.ContainsKey( uid ) )
		{
			return chests[uid].isOpened;
		}

		return false;
	}

	public void setOpened( int uid, bool isOpen )
	{
		if( chests.ContainsKey( uid ) )
		{
			chests[uid].isOpened = isOpen;
			saveData();
		}
	}

	public bool acquireChest( int tableId, out int uid, int itemId, int rewardCount )
	{
		// When full, uid comes back as eTableId.None and nothing is created or saved.
		if( m_maxChest <= chests.Count )
		{
			uid = (int)eTableId.None;
			return false;
		}

		// Uids are reused first-in, first-out. With 1 to 5 in use and uid 3 removed, the next
		// acquire gets 6, and 3 comes back only after 6 to 20 are used.
		uid = m_uidPool.Dequeue();
		NLib.Console.trace( "Create Chest UID" + uid );

		createChest( tableId, uid, itemId, rewardCount, false );
		saveData();

		return true;
	}

	public Chest getChest( int uid )
	{
		Chest chest;
		if( chests.TryGetValue( uid, out chest ) )
		{
			return chest;
		}

		return null;
	}

	void createChest( int tableId, int uid, int itemId, int rewardCount, bool isOpened )
	{
		var chest = new Chest();

		chest.tableId = tableId;
		chest.uid = uid;
		chest.itemId = itemId;
		chest.rewardCount = rewardCount;
		chest.isOpened = isOpened;

		// Add throws on a key that is already present, so uids in the dictionary must never still
		// be waiting in the pool.
		chests.Add( uid, chest );
	}

	public void removeChest( int uid )
	{
		Console.assert( 0 < uid );

		if( 0 < uid )
		{
			Console.trace( "Remove Chest UID" + uid );

			chests.Remove( uid );
			m_uidPool.Enqueue( uid );

			UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();

			if( uiPlayScene != null )
			{
				// The notificator tracks items by the same uid, so its entry is cleared before the
				// uid can be handed out again.
				uiPlayScene.uiPlayTop.uiPlayChestNotificator.removeItem( uid );
			}

			saveData();
		}
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		initializeUIdPool();
		chests.Clear();

		var chestData = data as UserChestData.Data;

		for( int i = 0; i < chestData.chestDatas.Count; ++i )
		{
			// Saved chests beyond the cap are dropped in list order. With a cap of 3 and five
			// saved chests, only the first three load.
			if( m_maxChest <= i )
			{
				break;
			}
		    
			int tableId = chestData.chestDatas[i].tableId;
			// Because the pool was just refilled, loaded chests get uids 1, 2, 3 and so on, in
			// list order.
			int uid = m_uidPool.Dequeue();
			var itemId = chestData.chestDatas[i].itemId;
			var rewardCount = chestData.chestDatas[i].rewardCount;
			var isOpened = chestData.chestDatas[i].isOpened;
		    
			createChest( tableId, uid, itemId, rewardCount, isOpened );
		}
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var data = new UserChestData.Data();

		Dictionary<int, Chest>.Enumerator chestEnumerator = chests.GetEnumerator();
		while( chestEnumerator.MoveNext() )
		{
			var chestData = new UserChestData.ChestData();

			chestData.tableId = chestEnumerator.Current.Value.tableId;
			chestData.itemId = chestEnumerator.Current.Value.itemId;
			chestData.rewardCount = chestEnumerator.Current.Value.rewardCount;
			chestData.isOpened = chestEnumerator.Current.Value.isOpened;

			data.chestDatas.Add( chestData );
		}

		var serializer = new UserDataSerializer();
		serializer.setData<UserChestData, UserChestData.Data>(eUserDataKey.Chest, data );
	}
}
