using System.Collections.Generic;
using NLib;
using UnityEngine;

/// <summary>
/// Holds every game table, loaded from Resources/Table/&lt;eType name&gt;.json and addressed by table number.
/// </summary>
public class GameTableManager : NonMonoSingleton<GameTableManager>
{
    /// <summary>
    /// Table numbers; eTable and eTableKey name the same numbers.
    /// </summary>
    public enum eType
    {
        Fish = 1,
        Map = 2,
        OptionItem = 3,
        Boat = 4,
        Crew = 5,
        Rod = 6,
        Reel = 7,
        Chest = 8,
        FishLine = 9,
        Common = 10,
        DailyReserve = 11,
        Quest = 12,
        Reward = 13,
        RewardPackage = 14,
        Shop = 15,
        InApp = 16,
        AdsSystem = 17,
        Summon = 18,
        Aquarium = 19,
        AquariumSlot = 20,
        Tutorial = 24,
    }

    private Dictionary<int, Table> m_tables = new Dictionary<int, Table>();

    /// <summary>
    /// Loads every table anew, so a reload replaces all rows.
    /// </summary>
    public void initialize()
    {
        m_tables.Clear();

        load<FishTable>(eType.Fish);
        load<MapTable>(eType.Map);
        load<OptionItemTable>(eType.OptionItem);
        load<BoatTable>(eType.Boat);
        load<CrewTable>(eType.Crew);
        load<RodTable>(eType.Rod);
        load<ReelTable>(eType.Reel);
        load<Table<ChestRow>>(eType.Chest);
        load<FishLineTable>(eType.FishLine);
        load<Table<CommonRow>>(eType.Common);
        load<DailyReserveTable>(eType.DailyReserve);
        load<QuestTable>(eType.Quest);
        load<RewardTable>(eType.Reward);
        load<Table<RewardPackageRow>>(eType.RewardPackage);
        load<ShopTable>(eType.Shop);
        load<Table<InAppRow>>(eType.InApp);
        load<Table<AdsSystemRow>>(eType.AdsSystem);
        load<SummonTable>(eType.Summon);
        load<AquariumTable>(eType.Aquarium);
        load<AquariumSlotTable>(eType.AquariumSlot);
        load<Table<TutorialRow>>(eType.Tutorial);
    }

    private void load<T>(eType type) where T : Table, new()
    {
        T table = new T();
        table.load(Resources.Load<TextAsset>("Table/" + type).text);
        m_tables.Add((int)type, table);
    }

    public T getTable<T>(int tableId) where T : Table
    {
        return m_tables[tableId] as T;
    }

    public T getTable<T>(eTable table) where T : Table
    {
        return getTable<T>((int)table);
    }

    /// <summary>
    /// Null when the table has no row with that id. The table number is a long so that int and uint
    /// numbers both reach it.
    /// </summary>
    public T getRow<T>(long tableId, int id) where T : TableRow
    {
        return getTable<Table>((int)tableId).getRow<T>(id);
    }

    public T getRow<T>(eTable table, int id) where T : TableRow
    {
        return getRow<T>((int)table, id);
    }

    public int getCommonIntValue(eCommon key)
    {
        return getRow<CommonRow>(eTable.Common, (int)key).intValue;
    }
}
