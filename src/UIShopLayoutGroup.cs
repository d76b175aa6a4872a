/*
 * Fills the shop list once during initialize. It walks every row of the shop table and adds an
 * item for each active row, passing the row id and its prefab index so each entry is built from
 * the matching prefab.
 */
using NLib;
using UnityEngine;

public class UIShopLayoutGroup : UILayoutGroup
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
        var itemRows = GameTableManager.instance.getTable<ShopTable>((int)eTable.Shop).getEnumerator();
        while (itemRows.MoveNext())
        {
            var row = itemRows.Current.Value as ShopRow;

            // Inactive rows get no item at all.
            if(row.active)
            {
                var createData = new UIShopLayoutGroupItemCreateData();
                createData.tableId = row.id;
                createData.itemPrefabIndex = row.prefabIndex;
                addItem<UIShopLayoutGroupItem>(createData);
            }
        }
    }
}
