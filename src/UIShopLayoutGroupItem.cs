/*
 * Base shop entry. initialize resolves the shop row from the table id in the create data, keeps it
 * in m_shopRow for subclasses, and fills the title, icon and description from the shop and reward
 * rows. Once the user has no-ads, refresh hides the whole entry in three cases: the reward is
 * no-ads, a package contains a no-ads reward, or the price is an ad.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UIShopLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    // ================================================================
    // public variable
    // ================================================================
    public int tableId;
}

public class UIShopLayoutGroupItem : UILayoutGroupItem
{
    // ================================================================
    // member variable
    // ================================================================
    [SerializeField]
    protected Button m_button;
    [SerializeField]
    private Text m_textTitle;
    [SerializeField]
    protected Text m_textDesc;
    [SerializeField]
    private Image m_imgIcon;
    /// <summary>
    /// Set in initialize; refresh and the subclass handlers assume it is non-null.
    /// </summary>
    protected ShopRow m_shopRow;

    // ================================================================
    // system method
    // ================================================================
    private void Awake()
    {
        Console.assert(m_textTitle != null);
        Console.assert(m_textDesc != null);
        Console.assert(m_imgIcon != null);
        Console.assert(m_button != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        var castedCreateData = createData as UIShopLayoutGroupItemCreateData;
        m_shopRow = GameTableManager.instance.getRow<ShopRow>((int)eTable.Shop, castedCreateData.tableId);

        m_textTitle.setText(StringHelper.get(m_shopRow.titleId));

        var rewardRow = GameTableManager.instance.getRow<RewardRow>((int)eTable.Reward, m_shopRow.rewardId);
        m_imgIcon.sprite = ResourceManager.instance.getSprite(rewardRow.spriteName);

        if (rewardRow.rewardType == eRewardType.Gold)
        {            
            // Gold descriptions get the amount as the format argument. When min equals max it is a
            // single intComma value; otherwise it is a range, so min 1000 and max 5000 give both
            // values in the form ' min ~ max '.
            if (rewardRow.minCount == rewardRow.maxCount)
            {
                m_textDesc.setText(StringHelper.get(m_shopRow.descId, rewardRow.maxCount.intComma()));
            }
            else
            {
                m_textDesc.setText(StringHelper.get(m_shopRow.descId, string.Format(" {0} ~ {1} ", rewardRow.minCount.intComma(), rewardRow.maxCount.intComma())));
            }            
        }
        else
        {
            m_textDesc.setText(StringHelper.get(m_shopRow.descId));
        }

        // Calls refresh at once, so an entry that no-ads already makes pointless is hidden from
        // the start.
        refresh();
    }

    public override void refresh()
    {
        var RewardRow = GameTableManager.instance.getRow<RewardRow>((int)eTable.Reward, m_shopRow.rewardId);
        // Entries are only deactivated here; refresh never reactivates them.
        if (RewardRow.rewardType == eRewardType.NoAds)
        {
            if (User.instance.userInfo.isNoAds == true)
            {
                gameObject.SetActive(false);
            }
        }
        else if (RewardRow.rewardType == eRewardType.Package)
        {
            RewardTable rewardTable = GameTableManager.instance.getTable<RewardTable>((int)eTable.Reward);
            RewardPackageRow rewardPackageRow = GameTableManager.instance.getRow<RewardPackageRow>((int)eTable.RewardPackage, RewardRow.rewardPackageId);
            foreach (var reward in rewardPackageRow.getPackageEnumerator())
            {
                var row = rewardTable.getRow<RewardRow>(reward.rewardItemId);

                if (row.rewardType == eRewardType.NoAds)
                {
                    if (User.instance.userInfo.isNoAds == true)
                    {
                        gameObject.SetActive(false);
                        // One no-ads item is enough to hide the package, so the scan stops.
                        break;
                    }
                }
            }
        }

        // This check runs after the reward-type branches, so an ad-priced entry is also hidden
        // under no-ads.
        if (m_shopRow.priceType == ePriceType.Ads)
        {
            if (User.instance.userInfo.isNoAds == true)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
