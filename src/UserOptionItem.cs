/*
 * Holds the player's option items: a count per OptionItem table row, capped at the row's maxCount,
 * and for each ability type the table id equipped in that slot, where 0 means empty. initialize
 * creates every key up front from the OptionItem table and from the eAbilityType values except
 * None, so later calls only update existing entries and unknown ids get default results. equip,
 * unequip, useItem and acquire change that state, post UI and hook-effect messages, ask userStatus
 * to recalculate when equips change, and persist through saveData. setData rebuilds the state from
 * a saved snapshot by resetting it first, then restoring counts and equips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using NLib;

public class UserOptionItem : UserBase
{
    /// 구입한 아이템
    private Dictionary<int, Item> m_items = new Dictionary<int, Item>();
    
    /// 장착중인 아이템
    private Dictionary<eAbilityType, int> m_equips = new Dictionary<eAbilityType, int>();

    public override void initialize()
    {
        base.initialize();
        
        OptionItemTable optionItemTable = NonMonoSingleton<GameTableManager>.instance.getTable<OptionItemTable>(eTable.OptionItem);
        optionItemTable.forEach<OptionItemRow>((id, row) =>
        {
            Item item = new Item();
            item.maxCount = row.maxCount;
            m_items.Add(id, item);
        });
        
        foreach (eAbilityType type in Enum.GetValues(typeof(eAbilityType)))
        {
            if (type == eAbilityType.None)
                continue;
            
            m_equips.Add(type, 0);
        }
    }

    public Dictionary<eAbilityType, int>.Enumerator getEquipsEnumerator()
    {
        return m_equips.GetEnumerator();
    }

    public Dictionary<int, Item>.Enumerator getItemsEnumerator()
    {
        return m_items.GetEnumerator();
    }

    /// <summary>
    /// Yields the equipped row's abilityValue; an empty slot or unknown type gives false with value
    /// -1.
    /// </summary>
    public bool tryGetEquipAbilityValue(eAbilityType type, out float value)
    {
        if (m_equips.TryGetValue(type, out int tableId) && 0 < tableId)
        {
            OptionItemRow optionItemRow = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>(eTable.OptionItem, tableId);
            value = optionItemRow.abilityValue;

            return true;
        }

        value = -1.0f;
        return false;
    }

    /// <summary>
    /// Acts only when the slot holds an equipped id whose item count is positive: the count drops
    /// to zero, the slot is unequipped (which posts its messages and recalculates status), and the
    /// state is saved.
    /// </summary>
    public void useItem(eAbilityType type)
    {
        if (m_equips.TryGetValue(type, out int tableId) && 0 < tableId) {
            if (!m_items.TryGetValue(tableId, out Item item) || item.count <= 0)
            {
                return;
            }
            item.count = 0;
            
            if (item.count == 0)
            {
                /// 장착해제
                unequip(type);
            }

            saveData();
        }
    }

    public bool isEquip(eAbilityType type)
    {
        if (!m_equips.TryGetValue(type, out var tableId))
        {
            return false;
        }

        return 0 < tableId;
    }
    
    /// <summary>
    /// Scans all slot values, so a tableId of 0 matches whenever any slot is empty.
    /// </summary>
    public bool isEquip(int tableId)
    {
        if (m_equips.ContainsValue(tableId))
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// An occupied slot is unequipped first, so its item count is cleared and its refresh and
    /// hook-off messages go out before the new id is stored and the hook-on message follows.
    /// Returns false only for an ability type with no slot, such as None.
    /// </summary>
    public bool equip(eAbilityType type, int tableId)
    {
        if (m_equips.ContainsKey(type))
        {
            if (0 < m_equips[type])
            {
                unequip(type);
            }

            m_equips[type] = tableId;
            NonMonoSingleton<User>.instance.userStatus.calculate();
            
            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshOptionItems(type));
            
            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetActiveHookEffect(type, true));
            
            saveData();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears the slot, zeroes the removed item's count, posts the refresh and hook-off messages,
    /// recalculates status and saves; an empty slot does nothing.
    /// </summary>
    public void unequip(eAbilityType type)
    {
        if (m_equips.ContainsKey(type) && 0 < m_equips[type])
        {
            int tableId = m_equips[type];
            m_equips[type] = 0;

            if (m_items.TryGetValue(tableId, out Item item) && 0 < item.count)
            {
                item.count = 0;
            }
            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshOptionItem(type, tableId));
            
            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetActiveHookEffect(type, false));
            
            NonMonoSingleton<User>.instance.userStatus.calculate();

            saveData();
        }
    }
    
    public bool isNewAcquired(int tableId)
    {
        if (m_items.TryGetValue(tableId, out Item item))
        {
            return item.isNewAcquired;
        }
        
        return false;
    }
    
    public void disableNewAcquired(int tableId)
    {
        if (m_items.ContainsKey(tableId))
        {
            m_items[tableId].isNewAcquired = false;
        }
    }
    
    /// <summary>
    /// Marks the item new and adds to its count, clamped at maxCount: with maxCount 3 and count 2,
    /// acquiring 2 gives 3, not 4. Unknown ids are ignored and nothing is saved.
    /// </summary>
    public void acquire(int tableId, int count = 1)
    {
        if (m_items.TryGetValue(tableId, out Item item))
        {
            item.isNewAcquired = true;

            if (item.maxCount < (item.count + count))
            {
                item.count = item.maxCount;
            }
            else
            {
                item.count += count;
            }
            
            saveData();
        }
    }

    /// <summary>
    /// True while count plus the request stays within maxCount: count 2 with maxCount 3 allows 1
    /// but not 2. Unknown ids give false.
    /// </summary>
    public bool canAcquire(int tableId, int count = 1)
    {
        if (m_items.TryGetValue(tableId, out Item item))
        {
            if (item.maxCount < (item.count + count))
            {
                return false;
            }

            return true;
        }

        return false;
    }
    
    /// <summary>
    /// True as soon as some item's ability slot is empty and the player has enough gold for its
    /// price; items whose slot is taken are skipped.
    /// </summary>
    public bool canAcquires()
    {
        OptionItemTable optionItemTable = NonMonoSingleton<GameTableManager>.instance.getTable<OptionItemTable>(eTable.OptionItem);

        foreach (var data in m_items)
        {
            OptionItemRow optionItemRow = optionItemTable.getRow<OptionItemRow>(data.Key);
            
            if(isEquip(optionItemRow.eAbilityType))
                continue;

            if (!NonMonoSingleton<User>.instance.userCurrency.canDecreaseGold(optionItemRow.price))
                continue;
            
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Unknown ids count as maxed.
    /// </summary>
    public bool isMax(int tableId)
    {
        if (m_items.TryGetValue(tableId, out Item item))
        {
            if (item.maxCount <= item.count)
            {
                return true;
            }

            return false;
        }

        return true;
    }
    
    public int getCount(int tableId)
    {
        if (m_items.TryGetValue(tableId, out Item item))
        {
            return item.count;
        }

        return 0;
    }
    
    /// <summary>
    /// Does nothing when uninitialized or when data is null. Otherwise every count, new flag and
    /// equip is zeroed first, so items absent from the snapshot end up empty. A saved equip is
    /// restored only if its count is positive, and a later entry for the same ability type
    /// overwrites an earlier one.
    /// </summary>
    public override void setData(SerializeData data)
    {
        if (!isInitialized)
        {
            return;
        }

        if (null == data)
        {
            return;
        }
        resetData();

        UserOptionItemData.Data userData = data as UserOptionItemData.Data;
        for(int i = 0; i < userData.items.Count; ++i)
        {
            UserOptionItemData.OptionItemData userDatum = userData.items[i];
            if (m_items.ContainsKey(userDatum.tableId))
            {
                m_items[userDatum.tableId].isNewAcquired = userDatum.isNewAcquired;
                m_items[userDatum.tableId].count = userDatum.count;
                
                if (0 < userDatum.count && userDatum.isEquip)
                {
                    OptionItemRow optionItemRow = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>(eTable.OptionItem, userDatum.tableId);
                    if (m_equips.ContainsKey(optionItemRow.eAbilityType))
                    {
                        m_equips[optionItemRow.eAbilityType] = userDatum.tableId;
                    }
                }
            }
        }
    }

    private void resetData()
    {
        // Keys are copied to an array before the loop writes new values into the dictionary.
        eAbilityType[] keys = m_equips.Keys.ToArray();
        for(int i = 0; i < keys.Length; ++i)
        {
            m_equips[keys[i]] = 0;
        }

        foreach (var data in m_items)
        {
            Item item = data.Value;
            item.isNewAcquired = false;
            item.count = 0;
        }
    }

    /// <summary>
    /// Writes every item, including those with count 0; isEquip is set when the item's id appears
    /// as the value of any slot.
    /// </summary>
    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }
        
        UserOptionItemData.Data data = new UserOptionItemData.Data();

        foreach (var item in m_items)
        {
            UserOptionItemData.OptionItemData itemData = new UserOptionItemData.OptionItemData();
            itemData.tableId = item.Key;
            itemData.count = item.Value.count;
            itemData.isNewAcquired = item.Value.isNewAcquired;
            if (m_equips.ContainsValue(item.Key))
            {
                itemData.isEquip = true;
            }

            data.items.Add(itemData);
        }
        
        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserOptionItemData, UserOptionItemData.Data>(eUserDataKey.OptionItem, data);
    }

    /// <summary>
    /// Mutable per-row state shared by reference from m_items; maxCount is copied from the table
    /// row in initialize, and count is clamped to it by acquire but loaded as saved by setData.
    /// </summary>
    public class Item
    {
        public bool isNewAcquired;
        public int count;
        public int maxCount;
    }
}
