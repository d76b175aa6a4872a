/*
 * Builds one pooled map row per entry of the map table, in the table enumerator's order, and
 * passes each row its MapRow in the payload.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UIMapLayoutGroup : UILayoutGroup
{
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);
        addItems();
    }

    private void addItems()
    {
        var table = NonMonoSingleton<GameTableManager>.instance.getTable<MapTable>((int)eTable.Map);
        var enumerator = table.getEnumerator();
        while(enumerator.MoveNext())
        {
            var mapRow = enumerator.Current.Value as MapRow;

            var createData = new UIMapLayoutGroupItemCreateData();
            createData.mapRow = mapRow;
            // If the pool cannot supply a row for a map, that map is skipped.
            addPoolItem<UIMapLayoutGroupItem>(createData);
        }

    }
}
