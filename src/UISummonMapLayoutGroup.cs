/*
 * Builds the book window's map list. Every map table row is collected into a linked list, with the
 * user's current map moved to the front and the rest kept in table order. Inactive maps are then
 * skipped, and one item is added for each remaining map, carrying its id.
 */
using System.Collections.Generic;
using NLib;
using UnityEngine;

public class UISummonMapLayoutGroup : UILayoutGroup
{
    // ================================================================
    // system method
    // ================================================================    
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        addItems();
    }

    private void addItems()
    {
        var linkedList = new LinkedList<TableRow>();
        var itemEnumerator = GameTableManager.instance.getTable<MapTable>((int)eTable.Map).getEnumerator();
        while (itemEnumerator.MoveNext())
        {
            if (itemEnumerator.Current.Value.id == User.instance.userMap.curMapId)
            {
                // AddFirst puts the current map first even when it comes late in the table; with
                // maps 1, 2, 3 and current map 2, the order is 2, 1, 3.
                linkedList.AddFirst(itemEnumerator.Current.Value);
            }
            else
            {
                linkedList.AddLast(itemEnumerator.Current.Value);
            }
        }

        var linkedListEnumerator = linkedList.GetEnumerator();
        while (linkedListEnumerator.MoveNext())
        {
            var row = linkedListEnumerator.Current as MapRow;
            if(row.active == false)
            {
                continue;
            }

            var createData = new UISummonMapLayoutGroupItemCreateData();
			createData.mapTableId = row.id;
            addItem<UISummonMapLayoutGroupItem>(createData);
        }
    }
}
