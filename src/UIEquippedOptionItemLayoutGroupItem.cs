/*
 * Defines the creation payload and the row widget for one equipped option item slot. initialize
 * copies the ability type and table id from the payload. refresh shows the item's sprite from the
 * option item table when the table id is positive and hides the icon otherwise. refreshData swaps
 * the table id in place and redraws, and clicking opens the box menu window.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UIEquippedOptionItemLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public eAbilityType type;
    public int          tableId;
}

public class UIEquippedOptionItemLayoutGroupItem : UILayoutGroupItem
{
    [SerializeField] private Image m_imgItemIcon = null;
    [SerializeField] private Image m_imgCount = null;

    /// <summary>
    /// Zero or less means an empty slot, and refresh hides the icon for it.
    /// </summary>
    private int m_tableId = 0;
    private eAbilityType m_type;

    public eAbilityType type => m_type;
    public int tableId => m_tableId;

    private void Awake()
    {
        Console.assert(m_imgItemIcon != null);
        Console.assert(m_imgCount != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        var optionItemData = createData as UIEquippedOptionItemLayoutGroupItemCreateData;

        m_tableId = optionItemData.tableId;
        m_type = optionItemData.type;
        refresh();
    }

    /// <summary>
    /// Only the table id changes and the slot's type is kept, so a slot can show a newly equipped
    /// item without being rebuilt.
    /// </summary>
    public void refreshData(int tableId)
    {
        m_tableId = tableId;
        refresh();
    }

    public override void refresh()
    {
        base.refresh();

        // A row of 0, for example after unequipping, takes the else branch and hides the icon
        // object instead of looking up the table.
        if (0 < m_tableId)
        {
            var row = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>((int)eTable.OptionItem, m_tableId);

            m_imgItemIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite(row.spriteName);
            m_imgItemIcon.gameObject.SetActive(true);
        }
        else
        {
            m_imgItemIcon.gameObject.SetActive(false);
        }
    }

    public override void onClick()
    {
        base.onClick();
        MonoSingleton<GameUIManager>.instance.openBoxMenuWindow(new UIBoxMenuWindowCreateData());
    }
};
