/*
 * Shows one Boat table entry as a shop row and lets the player buy or equip it. initialize stores
 * the table id, then refresh derives the name, price and buttons from the user's owned boats and
 * equipped id. Neither onBuy nor onEquip calls refresh, so the buttons change only when refresh
 * runs again.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop row for one boat: name and price, then the buy button, the equip button or the equipped
/// panel.
/// </summary>
public class UIBoatLayoutGroupItem : UILayoutGroupItem
{
    [SerializeField] private Text m_textName = null;
    [SerializeField] private Text m_textPrice = null;
    [SerializeField] private GameObject m_objBuyButton = null;
    [SerializeField] private GameObject m_objEquipButton = null;
    [SerializeField] private GameObject m_objEquippedPanel = null;

    /// <summary>
    /// Boat table row id, set once in initialize and read by refresh, onBuy and onEquip.
    /// </summary>
    private int m_tableId;

    private void Awake()
    {
        Console.assert(m_textName != null);
        Console.assert(m_textPrice != null);
        Console.assert(m_objBuyButton != null);
        Console.assert(m_objEquipButton != null);
        Console.assert(m_objEquippedPanel != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        m_tableId = (createData as UIBoatLayoutGroupItemCreateData).tableId;
        refresh();
    }

    public override void refresh()
    {
        base.refresh();

        var userBoat = NonMonoSingleton<User>.instance.userBoat;
        var row = NonMonoSingleton<GameTableManager>.instance.getRow<BoatRow>((int)eTable.Boat, m_tableId);
        bool isAcquired = userBoat.isAcquired(m_tableId);
        bool isEquipped = userBoat.equipId == m_tableId;

        m_textName.setText(StringHelper.get(row.nameId));
        m_textPrice.setText(row.price.intComma());
        // Not owned shows the buy button, owned but not equipped shows the equip button, and the
        // equipped boat shows the panel.
        m_objBuyButton.SetActive(!isAcquired);
        m_objEquipButton.SetActive(isAcquired && !isEquipped);
        m_objEquippedPanel.SetActive(isEquipped);
    }

    /// <summary>
    /// The boat is acquired before the gold is taken, so the markers the gold change refreshes see
    /// it owned.
    /// </summary>
    public void onBuy()
    {
        var user = NonMonoSingleton<User>.instance;
        var row = NonMonoSingleton<GameTableManager>.instance.getRow<BoatRow>((int)eTable.Boat, m_tableId);

        // The boat is granted and gold taken only when the price is affordable.
        if (user.userCurrency.canDecreaseGold(row.price))
        {
            user.userBoat.acquire(m_tableId);
            user.userCurrency.decreaseGold(row.price);
            MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.MsgAcquire, StringHelper.get(row.nameId)));
        }
        else
        {
            // The shortfall shown is the price minus current gold, for example price 500 with 320
            // gold gives Abs(500 - 320) = 180.
            MonoSingleton<GameUIManager>.instance.openNotEnoughGoldWindow(System.Math.Abs(row.price - user.userCurrency.gold));
        }
    }

    public void onEquip()
    {
        // Only the equip state changes here; this row does not refresh itself.
        NonMonoSingleton<User>.instance.userBoat.equip(m_tableId);
    }
}
