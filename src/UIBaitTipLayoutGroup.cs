/*
 * Lists every active fish of the size type given in the create data, as pooled, non-clickable
 * items.
 */
using UnityEngine;
using System.Collections.Generic;
using NLib;
using DG.Tweening;

public class UIBaitTipLayoutGroupCreateData : UILayoutGroupCreateData
{
    public eSizeType sizeType;
}

public class UIBaitTipLayoutGroup : UILayoutGroup
{
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize (createData);

        // Needs UIBaitTipLayoutGroupCreateData; any other type casts to null and the sizeType read
        // throws.
        UIBaitTipLayoutGroupCreateData addItemsCreateData = (createData as UIBaitTipLayoutGroupCreateData);

        addItems (addItemsCreateData.sizeType);
    }

    void addItems(eSizeType sizeType)
    {
        List<FishRow> fishRows;
        fishRows = GameTableManager.instance.getTable<FishTable>(eTable.Fish).getRowsBySizeType(sizeType);

        for (int i = 0; i < fishRows.Count; ++i)
        {
            // Inactive rows are skipped, so the list can hold fewer items than the size type has
            // rows.
            if (false == fishRows[i].active)
            {
                continue;
            }

            UIFishLayoutGroupItemCreateData createData = new UIFishLayoutGroupItemCreateData();

            createData.tableId = fishRows[i].id;
            createData.itemType = UIFishLayoutGroupItem.ItemType.None;
            createData.forceActiveIcon = true;

            UIFishLayoutGroupItem item = addPoolItem<UIFishLayoutGroupItem>(createData);
            // Clicking is turned off on each item after creation.
            item.canClick = false;
        }
    }
}
