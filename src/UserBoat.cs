/*
 * Tracks which boats from the boat table the player owns and which one is equipped. Boat 1 starts
 * out owned and equipped. acquire and equip post UI refresh messages, recompute the player's
 * status and save right away; setData and saveData round-trip the owned ids and the equipped id.
 */
using System.Collections.Generic;
using NLib;

public class UserBoat : UserBase
{
    public class Boat
    {
        public bool isAcquired = false;
    }

    public int equipId
    {
        get
        {
            return m_equipId;
        }
    }

    /// <summary>
    /// Starts at 1 so that equipId gives the default boat even before initialize runs.
    /// </summary>
    private int m_equipId = 1;
    /// <summary>
    /// Keyed by boat table id; only boats present in the table can be acquired.
    /// </summary>
    private Dictionary<int, Boat> m_boats = new Dictionary<int, Boat>();

    public override void initialize()
    {
        base.initialize();

        var boatTable = NonMonoSingleton<GameTableManager>.instance.getTable<BoatTable>(eTable.Boat);

		//Initialize m_boats from the boat table
        boatTable.forEach((id, row) =>
        {
            Boat boat = new Boat();
			
			//The default boat id is 1
            if (1 == id)
            {
                boat.isAcquired = true;
                m_equipId = id;
            }

            m_boats.Add(id, boat);
        });
    }

    /// <summary>
    /// An id missing from the table does nothing: no message, no status recalculation and no save.
    /// </summary>
    public void acquire(int tableId)
    {
        Boat boat;
        if (m_boats.TryGetValue(tableId, out boat))
        {
            boat.isAcquired = true;

            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshBoat());
            NonMonoSingleton<User>.instance.userStatus.calculate();

            saveData();
        }
    }

    /// <summary>
    /// Returns true as soon as one unowned boat's price passes canDecreaseGold, so it answers
    /// whether anything is affordable, not what it is.
    /// </summary>
    public bool canAcquires()
    {
        var boatTable = NonMonoSingleton<GameTableManager>.instance.getTable<BoatTable>(eTable.Boat);

        foreach (var boat in m_boats)
        {
            if(false == boat.Value.isAcquired)
            {
                var boatRow = boatTable.getRow<BoatRow>(boat.Key);
                if(NonMonoSingleton<User>.instance.userCurrency.canDecreaseGold(boatRow.price))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool isAcquired(int tableId)
    {
        Boat boat;
        if (m_boats.TryGetValue(tableId, out boat))
        {
            return boat.isAcquired;
        }
        return false;
    }

    /// <summary>
    /// Apart from the negative check, the id is stored as given and is not checked against owned
    /// boats here. Status is recomputed before the refresh messages are posted, and the state is
    /// saved last.
    /// </summary>
    public void equip(int tableId)
    {
        if (tableId < 0)
            return;

        m_equipId = tableId;
        NonMonoSingleton<User>.instance.userStatus.calculate();

        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshBoat());
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgRefreshMoveEnd());
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshCarry());
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgChangeBoat());

        saveData();
    }

    public Dictionary<int, Boat>.Enumerator getBoatsEnumerator()
    {
        return m_boats.GetEnumerator();
    }

    /// <summary>
    /// Clears ownership of every boat, boat 1 included; only setData calls this, before it applies
    /// the saved list.
    /// </summary>
    private void resetData()
    {
        foreach (var boat in m_boats)
        {
            boat.Value.isAcquired = false;
        }
    }

    public override void setData(SerializeData data)
    {
        if (!isInitialized)
            return;

        if (null == data)
            return;

        resetData();

        var serializeData = data as UserBoatData.Data;
        for (int i = 0; i < serializeData.boatDatas.Count; i++)
        {
            var boatData = serializeData.boatDatas[i];

            Boat boat;
            if (m_boats.TryGetValue(boatData.tableId, out boat))
            {
                // Saved ids that are no longer in the table are skipped.
                boat.isAcquired = true;
            }
        }

		//Equip the saved boat if acquired, otherwise the default boat
        m_equipId = isAcquired(serializeData.equipId) ? serializeData.equipId : 1;
    }

  
    /// <summary>
    /// Only owned boats are written, so setData treats every listed id as owned.
    /// </summary>
    public override void saveData()
    {
        if (!isInitialized)
            return;

        var serializeData = new UserBoatData.Data();
        foreach (var boat in m_boats)
        {
            if (boat.Value.isAcquired)
            {
                var boatData = new UserBoatData.BoatData();
                boatData.tableId = boat.Key;

                serializeData.boatDatas.Add(boatData);
            }
        }

        serializeData.equipId = m_equipId;

        UserDataSerializer serializer = new UserDataSerializer();
        serializer.setData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat, serializeData);
    }
}
