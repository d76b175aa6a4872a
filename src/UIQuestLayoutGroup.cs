/*
 * Adds one pooled quest row for each eQuestSlot value, in the order Enum.GetValues returns them,
 * and passes the slot to the row through its payload.
 */
using NLib;
using UnityEngine;

public class UIQuestLayoutGroup : UILayoutGroup
{
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);
        addItems();
    }

    private void addItems()
    {
        foreach (eQuestSlot slot in System.Enum.GetValues(typeof(eQuestSlot)))
        {
            var data = new UIQuestLayoutGroupItemCreateData();
            data._eQuestSlot = slot;
            addPoolItem<UIQuestLayoutGroupItem>(data);
        }
    }

};
