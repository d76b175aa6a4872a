/*
 * Fills the group with one row per equipped option item, taken from the user's equip enumeration
 * as ability-type to table-id pairs. It then lets callers find a row by table id or by ability
 * type. Both lookups walk the base class's item list in insertion order and return the first
 * match, or null if nothing matches.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UIEquippedOptionItemLayoutGroup : UILayoutGroup
{
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        // Each entry's Key becomes the row's ability type and its Value the table id. Rows are
        // instantiated rather than pooled, so disposing them destroys their objects.
        var enumerator = NonMonoSingleton<User>.instance.userOptionItem.getEquipsEnumerator();
        while(enumerator.MoveNext())
        {
            var optionItemCreateData = new UIEquippedOptionItemLayoutGroupItemCreateData();
            optionItemCreateData.type = enumerator.Current.Key;
            optionItemCreateData.tableId = enumerator.Current.Value;
            addItem<UIEquippedOptionItemLayoutGroupItem>(optionItemCreateData);
        }
    }

    public UIEquippedOptionItemLayoutGroupItem getItemByTableId(int tableId)
    {
        var enumerator = getEnumerator();
        while (enumerator.MoveNext())
        {
            var item = enumerator.Current as UIEquippedOptionItemLayoutGroupItem;
            // If two slots hold the same table id, the row that comes first in list order is
            // returned.
            if(item.tableId == tableId)
            {
                return item;
            }
        }
        return null;
    }

    public UIEquippedOptionItemLayoutGroupItem getItemByType(eAbilityType type)
    {
        var enumerator = getEnumerator();
        while (enumerator.MoveNext())
        {
            var item = enumerator.Current as UIEquippedOptionItemLayoutGroupItem;
            if (item.type == type)
            {
                return item;
            }
        }
        return null;
    }
};
