/*
 * Sorts the user's owned option items into three child groups by the ability type in each item's
 * table row: bait guard, hide bait, and bait grade, which goes to the hook group. Fish-type items,
 * and items of any other type, get no row. The rows live in the child groups rather than in this
 * group's own list, so lookup, refresh and disposal are each routed to the child group for an
 * ability type.
 */
using NLib;
using System.Collections.Generic;
using UnityEngine;

public class UIOptionItemLayoutGroup : UILayoutGroup
{
    [SerializeField] public UILayoutGroup m_uiBaitGuardLayoutGroup = null;
    [SerializeField] public UILayoutGroup m_uiHideBaitLayoutGroup =null;
    [SerializeField] public UILayoutGroup m_uiHookLayoutGroup = null;

    private void Awake()
    {
        Console.assert(m_uiBaitGuardLayoutGroup != null);
        Console.assert(m_uiHideBaitLayoutGroup != null);
        Console.assert(m_uiHookLayoutGroup != null);
    }

    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        var user = NonMonoSingleton<User>.instance;
        // Each entry's Key is an option item table id; the entry's value is not read here.
        var enumerator = user.userOptionItem.getItemsEnumerator();
        while(enumerator.MoveNext())
        {
            var item = enumerator.Current;
            var optionItemRow = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>((int)eTable.OptionItem, item.Key);
            var optionItemCreateData = new UIOptionItemLayoutGroupItemCreateData();
            optionItemCreateData.tableId = item.Key;

            // Rows are instantiated rather than pooled, so the child groups destroy them when
            // disposed.
            if(optionItemRow.eAbilityType == eAbilityType.BaitGuard)
            {
                m_uiBaitGuardLayoutGroup.addItem<UIOptionItemLayoutGroupItem>(optionItemCreateData);
            }
            else if (optionItemRow.eAbilityType == eAbilityType.HideBait)
            {
                m_uiHideBaitLayoutGroup.addItem<UIOptionItemLayoutGroupItem>(optionItemCreateData);
            }
            else if (optionItemRow.eAbilityType == eAbilityType.BaitGrade)
            {
                m_uiHookLayoutGroup.addItem<UIOptionItemLayoutGroupItem>(optionItemCreateData);
            }
            else if(optionItemRow.eAbilityType == eAbilityType.Fish)
            {
                // Fish-type items are skipped, since there is no child group for them.
                continue;
            }
        }
    }

    /// <summary>
    /// Searches only the child group for the given type. Returns null if no row there has the table
    /// id, and null for Fish or any other type.
    /// </summary>
    public UIOptionItemLayoutGroupItem getItemByTableId(eAbilityType type, int tableId)
    {

        // An empty list's enumerator, so an unknown or Fish type ends the loop right away and
        // returns null.
        List<UILayoutGroupItem>.Enumerator enumerator = new List<UILayoutGroupItem>().GetEnumerator();
        if (type == eAbilityType.BaitGuard)
        {
            enumerator = m_uiBaitGuardLayoutGroup.getEnumerator();
        }
        else if (type == eAbilityType.HideBait)
        {
            enumerator = m_uiHideBaitLayoutGroup.getEnumerator();
        }
        else if (type == eAbilityType.BaitGrade)
        {
            enumerator = m_uiHookLayoutGroup.getEnumerator();
        }
        else if (type == eAbilityType.Fish)
        {

        }

        while (enumerator.MoveNext())
        {
            var item = enumerator.Current as UIOptionItemLayoutGroupItem;
            if (item.tableId == tableId)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Does not call the base refresh, because this group's own list holds no rows.
    /// </summary>
    public override void refresh()
    {
        m_uiBaitGuardLayoutGroup.refresh();
        m_uiHideBaitLayoutGroup.refresh();
        m_uiHookLayoutGroup.refresh();
    }

    /// <summary>
    /// Redraws one child group only; for example, after a bait guard item changes, only the bait
    /// guard rows need redrawing. Fish and other types do nothing.
    /// </summary>
    public void refresh(eAbilityType type)
    {
        if (type == eAbilityType.BaitGuard)
        {
            m_uiBaitGuardLayoutGroup.refresh();
        }
        else if (type == eAbilityType.HideBait)
        {
            m_uiHideBaitLayoutGroup.refresh();
        }
        else if (type == eAbilityType.BaitGrade)
        {
            m_uiHookLayoutGroup.refresh();
        }
        else if (type == eAbilityType.Fish)
        {

        }
    }

    /// <summary>
    /// Disposes only the three child groups. The base Dispose is not called, and it would only
    /// clear this group's own list.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            m_uiBaitGuardLayoutGroup.Dispose();
            m_uiHideBaitLayoutGroup.Dispose();
            m_uiHookLayoutGroup.Dispose();
        }
    }
};
