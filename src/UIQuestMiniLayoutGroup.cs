/*
 * Shows the quest summary as a layout group whose serialized item list must hold at least one
 * entry. initialize sets up only the first item, with the Normal quest slot and this group as
 * parent. refresh updates every item before the base group refresh.
 */
using System.Collections.Generic;
using NLib;
using UnityEngine;

public class UIQuestMiniLayoutGroup : UILayoutGroup
{
    // ================================================================
    // member field
    // ================================================================
    [SerializeField]
    private List<UIQuestMiniLayoutGroupItem> m_questLayoutItems = new List<UIQuestMiniLayoutGroupItem>();

    // ================================================================
    // system method
    // ================================================================
    void Awake()
    {
        Console.assert(0 < m_questLayoutItems.Count);
    }

    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        var itemCreateData = new UIQuestMiniLayoutGroupItemCreateData();
        itemCreateData._eQuestSlot = eQuestSlot.Normal;
        itemCreateData.parent = this;
        // Only index 0 receives create data; any further serialized items are refreshed but never
        // initialized here.
        m_questLayoutItems[0].initialize(itemCreateData);
    }

    public override void refresh()
    {
        for (int i = 0; i < m_questLayoutItems.Count; ++i)
        {
            m_questLayoutItems[i].refresh();
        }

        base.refresh();
    }
}
