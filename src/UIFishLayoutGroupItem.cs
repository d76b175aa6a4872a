using NLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// forceActiveIcon shows the fish even if it is not in the catalog; carryItem is set for Carry rows.
/// </summary>
public class UIFishLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public int tableId;
    public UIFishLayoutGroupItem.ItemType itemType;
    public bool forceActiveIcon;
    public eQuestSlot _eQuestSlot;
    public UserCarry.CarryItem carryItem;
}

/// <summary>
/// One fish: its icon and name once caught (or forced), a mark for a quest fish already caught.
/// </summary>
public class UIFishLayoutGroupItem : UILayoutGroupItem
{
    public enum ItemType
    {
        None,
        Quest,
        Carry,
    }

    [SerializeField] private Image m_imgIcon = null;
    [SerializeField] private Text m_textName = null;
    [SerializeField] private GameObject m_objCompleteMark = null;

    private UIFishLayoutGroupItemCreateData m_data;
    private bool m_isKnown;

    /// <summary>
    /// Reset to true on every initialize, since pooled rows are reused by other lists.
    /// </summary>
    public bool canClick { get; set; }

    private void Awake()
    {
        Console.assert(m_imgIcon != null);
        Console.assert(m_textName != null);
        Console.assert(m_objCompleteMark != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        m_data = createData as UIFishLayoutGroupItemCreateData;
        canClick = true;
        refresh();
    }

    public override void refresh()
    {
        base.refresh();

        var user = NonMonoSingleton<User>.instance;
        var row = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>((int)eTable.Fish, m_data.tableId);

        // An uncaught fish shows only a question mark.
        m_isKnown = m_data.forceActiveIcon || user.userCatalog.containFish(m_data.tableId);
        m_imgIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite(row.spriteName);
        m_imgIcon.gameObject.SetActive(m_isKnown);
        m_textName.setText(m_isKnown ? StringHelper.get(row.nameId) : "?");

        m_objCompleteMark.SetActive(m_data.itemType == ItemType.Quest && user.userQuest.containFishId(m_data._eQuestSlot, m_data.tableId));
    }

    /// <summary>
    /// A carried fish goes to the aquarium while the send window is open; otherwise a known fish
    /// opens its info.
    /// </summary>
    public override void onClick()
    {
        if (canClick == false)
        {
            return;
        }

        if (m_data.itemType == ItemType.Carry)
        {
            var window = MonoSingleton<GameUIManager>.instance.getWindowByPath<UISendAquariumWindow>(eWindow.SendAquariumWindow);
            if (window != null)
            {
                window.sendFish(m_data.carryItem);
                return;
            }
        }

        if (m_isKnown)
        {
            var createData = new UIFishInfoWindowCreateData();
            createData.tableId = m_data.tableId;
            MonoSingleton<GameUIManager>.instance.openFishInfoWindow(createData);
        }
    }
}
