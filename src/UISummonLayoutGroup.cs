/*
 * Lists the summon entries of one map. The create data must be a UISummonLayoutGroupCreateData
 * carrying the map table id, which is stored and used to enumerate that map's summon rows. Each
 * row becomes a pooled item whose create data holds only the summon row id, and the item reads
 * everything else itself.
 */
using UnityEngine;
using NLib;

public class UISummonLayoutGroupCreateData : UILayoutGroupCreateData
{
    // ================================================================
    // public variable
    // ================================================================
    public int mapTableId;
}

public class UISummonLayoutGroup : UILayoutGroup
{
    // ================================================================
    // member variable
    // ================================================================
    private int m_mapTableId;

    // ================================================================
    // system method
    // ================================================================
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        // Any other create-data type casts to null and fails on the next line.
        var castedCreateData = createData as UISummonLayoutGroupCreateData;
        m_mapTableId = castedCreateData.mapTableId;

        addItems();
    }

    private void addItems()
    {
        var summonTable = GameTableManager.instance.getTable<SummonTable>((int)eTable.Summon);
        var itemRows = summonTable.getMapByRowsEnumerator(m_mapTableId);
        while (itemRows.MoveNext())
        {
            var row = itemRows.Current;
            var createData = new UISummonLayoutGroupItemCreateData();
            createData.tableId = row.id;
            addPoolItem<UISummonLayoutGroupItem>(createData);
        }
    }
}
