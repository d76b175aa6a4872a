/*
 * Holds the fish the player is carrying, one entry per fish table id, with duplicates allowed.
 * Adding, removing or clearing posts UI refresh messages and saves right away. getPrice sums the
 * fish table prices, and setData and saveData round-trip the id list.
 */
using System.Collections.Generic;
using NLib;

public class UserCarry : UserBase
{
    public class CarryItem
    {
        public int fishTableId;
    }

    public int count
    {
        get
        {
            return m_carries.Count;
        }
    }

    private List<CarryItem> m_carries = new List<CarryItem>();

    public override void initialize()
    {
        base.initialize();
    }

    public List<CarryItem>.Enumerator getEnumerator()
    {
        return m_carries.GetEnumerator();
    }

    public void addFish(int tableId)
    {
        // Negative ids are ignored and nothing is posted or saved.
        if (tableId < 0)
            return;

        CarryItem item = new CarryItem();
        item.fishTableId = tableId;

        m_carries.Add(item);

        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshCarry());
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshFishnetMarker());

        saveData();
    }
    /// <summary>
    /// Only empties the list and saves; no gold is paid here, and getPrice gives the total value
    /// beforehand.
    /// </summary>
    public void sellFish()
    {
        m_carries.Clear();

        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshFishnetMarker());
        saveData();
    }

    /// <summary>
    /// List.Remove matches by reference here because CarryItem doesn't override Equals, so the item
    /// must come from this list's enumerator.
    /// </summary>
    public void removeFish(CarryItem item)
    {
        m_carries.Remove(item);
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshFishnetMarker());

        saveData();
    }

    /// <summary>
    /// Adds the price of every carried fish, so two of the same fish count twice; an empty list
    /// gives 0.
    /// </summary>
    public int getPrice()
    {
        int totalPrice = 0;
        for (int i = 0; i < m_carries.Count; i++)
        {
            var fishRow = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>(eTable.Fish, m_carries[i].fishTableId);
            totalPrice += fishRow.price;
        }

        return totalPrice;
    }

    public override void setData(SerializeData data)
    {
        if (!isInitialized)
            return;

        if (null == data)
            return;

        m_carries.Clear();
        var serializeData = data as UserCarryData.Data;
        for (int i = 0; i < serializeData.carryDatas.Count; i++)
        {
            CarryItem item = new CarryItem();
            item.fishTableId = serializeData.carryDatas[i];

            m_carries.Add(item);
        }
    }
    public override void saveData()
    {
        if (!isInitialized)
            return;

        UserCarryData.Data serializeData = new UserCarryData.Data();

        for (int i = 0; i < m_carries.Count; i++)
        {
            serializeData.carryDatas.Add(m_carries[i].fishTableId);
        }

        UserDataSerializer serializer = new UserDataSerializer();
        serializer.setData<UserCarryData, UserCarryData.Data>(eUserDataKey.Carry, serializeData);
    }

}
