using NLib;
using UnityEngine;

/// <summary>
/// type picks the fish listed; _eQuestSlot is read only by the Quest type.
/// </summary>
public class UIFishLayoutGroupCreateData : UILayoutGroupCreateData
{
    public UIFishLayoutGroup.eType type;
    public eQuestSlot _eQuestSlot;
}

/// <summary>
/// A list of fish rows: every active fish (catalog), the fish of one quest, or the carried fish.
/// </summary>
public class UIFishLayoutGroup : UILayoutGroup
{
    public enum eType
    {
        Catalog,
        Quest,
        Carry,
    }

    private eType m_type;
    private eQuestSlot m_eQuestSlot;

    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        var castedCreateData = createData as UIFishLayoutGroupCreateData;
        m_type = castedCreateData.type;
        m_eQuestSlot = castedCreateData._eQuestSlot;

        addItems();
    }

    private void addItems()
    {
        var user = NonMonoSingleton<User>.instance;

        if (m_type == eType.Catalog)
        {
            var enumerator = NonMonoSingleton<GameTableManager>.instance.getTable<FishTable>((int)eTable.Fish).getEnumerator();
            while (enumerator.MoveNext())
            {
                var row = enumerator.Current.Value as FishRow;
                if (row.active)
                {
                    addFish(row.id, UIFishLayoutGroupItem.ItemType.None, false, null);
                }
            }
        }
        else if (m_type == eType.Quest)
        {
            // The quest's fish are shown even before they are caught, so the player knows the goal.
            var questRow = NonMonoSingleton<GameTableManager>.instance.getRow<QuestRow>((int)eTable.Quest, user.userQuest.getQuestId(m_eQuestSlot));
            var enumerator = questRow.getFishEnumerator();
            while (enumerator.MoveNext())
            {
                addFish(enumerator.Current, UIFishLayoutGroupItem.ItemType.Quest, true, null);
            }
        }
        else
        {
            var enumerator = user.userCarry.getEnumerator();
            while (enumerator.MoveNext())
            {
                addFish(enumerator.Current.fishTableId, UIFishLayoutGroupItem.ItemType.Carry, true, enumerator.Current);
            }
        }
    }

    private void addFish(int tableId, UIFishLayoutGroupItem.ItemType itemType, bool forceActiveIcon, UserCarry.CarryItem carryItem)
    {
        var createData = new UIFishLayoutGroupItemCreateData();
        createData.tableId = tableId;
        createData.itemType = itemType;
        createData.forceActiveIcon = forceActiveIcon;
        createData._eQuestSlot = m_eQuestSlot;
        createData.carryItem = carryItem;
        addPoolItem<UIFishLayoutGroupItem>(createData);
    }

    /// <summary>
    /// Rebuilds the rows, since a new quest or a changed carry lists other fish.
    /// </summary>
    public override void refresh()
    {
        removeAll();
        addItems();
    }
}
