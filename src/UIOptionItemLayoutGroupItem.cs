/*
 * Defines a shop and equip row for one option item, keyed by table id. refresh reads the option
 * item table row and the user's owned count and equip state to fill the name, description, price,
 * count and icon. It then chooses between the buy button and the equipped panel. onBuy checks
 * gold, takes the price, grants one item and equips it, asking for confirmation first when the
 * item is of the bait grade type. onEquip and onUnequip pass the row's ability type to the user's
 * option item data.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UIOptionItemLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public int tableId;
}

public class UIOptionItemLayoutGroupItem : UILayoutGroupItem
{
    [SerializeField] private Image m_imgItemIcon = null;
    [SerializeField] private Text m_textCount = null;
    [SerializeField] private Text m_textName = null;
    [SerializeField] private Text m_textDesc = null;

    [SerializeField] private Button m_btnEquip = null;
    [SerializeField] private Button m_btnBuy = null;
    [SerializeField] private Text m_textPrice = null;

    [SerializeField] private Image m_imgDefaultPanel = null;
    [SerializeField] private GameObject m_objEquippedPanel = null;

    /// <summary>
    /// Zero or less means no item. refresh then hides the buttons and the equipped panel but leaves
    /// the texts and icon as they were.
    /// </summary>
    private int m_tableId = 0;
    public int tableId => m_tableId;

    private void Awake()
    {
        Console.assert(m_imgItemIcon != null);
        Console.assert(m_textCount != null);
        Console.assert(m_btnEquip != null);
        Console.assert(m_btnBuy != null);
        Console.assert(m_textName != null);
        Console.assert(m_textPrice != null);
        Console.assert(m_textDesc != null);
        Console.assert(m_imgDefaultPanel != null);
        Console.assert(m_objEquippedPanel != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        var optionItemData = createData as UIOptionItemLayoutGroupItemCreateData;

        m_tableId = optionItemData.tableId;
        refresh();
    }
    
    public void refreshData(int tableId)
    {
        m_tableId = tableId;
        refresh();
    }

    public override void refresh()
    {
        base.refresh();

        // Resets every toggle first so each branch below only turns on what it needs. The equip
        // button is not turned back on anywhere in refresh.
        m_btnBuy.gameObject.SetActive(false);
        m_btnEquip.gameObject.SetActive(false);
        m_objEquippedPanel.gameObject.SetActive(false);
        m_imgDefaultPanel.enabled = true;

        if (0 < m_tableId)
        {
            var row = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>((int)eTable.OptionItem, m_tableId);
            TextExtension.setText(m_textPrice, row.price.intComma());
            TextExtension.setText(m_textName, StringHelper.get(row.nameId));
            // Bait guard and hide bait descriptions take the ability value, cast to int, as a
            // format argument; other types use the plain description.
            if (row.eAbilityType == eAbilityType.BaitGuard || row.eAbilityType == eAbilityType.HideBait)
            {
                TextExtension.setText(m_textDesc, StringHelper.get(row.descId, (int)row.abilityValue));
            }
            else
            {
                TextExtension.setText(m_textDesc, StringHelper.get(row.descId));
            }
            m_imgItemIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite(row.spriteName);
            TextExtension.setText(m_textCount, NonMonoSingleton<User>.instance.userOptionItem.getCount(m_tableId).ToString());
            // An item that is owned and equipped shows the equipped panel and hides the default
            // background. An item that is owned but not equipped, or not owned at all, shows the
            // buy button.
            if (0 < NonMonoSingleton<User>.instance.userOptionItem.getCount(m_tableId))
            {
                if (NonMonoSingleton<User>.instance.userOptionItem.isEquip(m_tableId))
                {
                    // 착용중
                    m_objEquippedPanel.gameObject.SetActive(true);
                    m_imgDefaultPanel.enabled = false;
                }
                else
                {
                    m_btnBuy.gameObject.SetActive(true);
                }
            }
            else
            {
                // 구매 버튼
                m_btnBuy.gameObject.SetActive(true);
            }
        }
    }

    // 현재 착용중
    public void onEquip()
    {
        // The user data is given both the slot type, from the table row, and this row's table id.
        var row = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>((int)eTable.OptionItem, m_tableId);
        NonMonoSingleton<User>.instance.userOptionItem.equip(row.eAbilityType, m_tableId);
    }

    // 착용하지 않음
    public void onUnequip()
    {
        // Unequipping needs only the ability type, taken from this row's table entry.
        var row = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>((int)eTable.OptionItem, m_tableId);
        NonMonoSingleton<User>.instance.userOptionItem.unequip(row.eAbilityType);
    }

    public void onBuy()
    {

        var row = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>((int)eTable.OptionItem, m_tableId);
        var price = row.price;

        // If the user cannot afford the item, the shortfall window is shown and nothing is bought.
        if (NonMonoSingleton<User>.instance.userCurrency.canDecreaseGold(price))
        {
            // Bait grade purchases go through a yes/no message, and gold is spent only inside its
            // yes handler. The early return skips the direct purchase below.
            if (row.eAbilityType == eAbilityType.BaitGrade)
            {
                VibrationManager.triggerWarning();
                MonoSingleton<GameMsgManager>.instance.addMsg(
                    new MsgYesNoMessageWindow(StringHelper.get(eString.ChangeEquipped),
                                              () =>
                                              {
                                                  // 구매 처리
                                                  NonMonoSingleton<User>.instance.userCurrency.decreaseGold(price);
                                                  // Grants exactly one item per purchase and then
                                                  // equips it. The toast uses the equip message on
                                                  // both paths.
                                                  NonMonoSingleton<User>.instance.userOptionItem.acquire(m_tableId, 1);
                                                  MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.MsgEquip, StringHelper.get(row.nameId)));
                                                  // 착용
                                                  onEquip();
                                              }, null, null ));
                return;
            }
            else
            {

            // 구매 처리
            NonMonoSingleton<User>.instance.userCurrency.decreaseGold(price);
            NonMonoSingleton<User>.instance.userOptionItem.acquire(m_tableId, 1);
            MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.MsgEquip, StringHelper.get(row.nameId)));
            // 착용
            onEquip();
            }
        }
        else
        {
            // The shortfall shown is the absolute difference between the price and the current
            // gold; for example, a price of 500 with 320 gold shows 180.
            MonoSingleton<GameUIManager>.instance.openNotEnoughGoldWindow(System.Math.Abs(price - NonMonoSingleton<User>.instance.userCurrency.gold));
        }
    }

    // IDisposable
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            base.Dispose(disposing);
        }
    }
};
